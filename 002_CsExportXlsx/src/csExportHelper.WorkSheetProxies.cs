using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx
{
public partial class csExportHelper
{

public WorkSheetProxy NewWorkSheetProxy(int nWorkSheet)
{
  // The position is 1-based, as in GetWorkSheet.
  var W = new WorkSheetProxy(this, this.workbook.Worksheet(nWorkSheet));
  return W;
}

public WorkSheetProxy NewWorkSheetProxyByInstance(IXLWorksheet oWorkSheet)
{
  var W = new WorkSheetProxy(this, oWorkSheet);
  return W;
}

public WorkSheetProxy NewWorkSheetProxyByName(string sheetName)
{
  var W = new WorkSheetProxy(this, this.workbook.Worksheet(sheetName));
  return W;
}
}
}
