using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;
using Microsoft.VisualBasic;

namespace CsExportXlsx
{
    public partial class csExportHelper
    {
    }


}
