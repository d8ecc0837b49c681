/*
 * Wraps a worksheet of this workbook in a WorkSheetProxy bound to this helper, so proxy calls
 * reach the same workbook. The sheet can be found by 1-based position or by name, or passed in
 * directly.
 */
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx
{
public partial class csExportHelper
{

public WorkSheetProxy NewWorkSheetProxy(int nWorkSheet)
{
  return new WorkSheetProxy(this, this.workbook.Worksheet(nWorkSheet));
}

public WorkSheetProxy NewWorkSheetProxyByInstance(IXLWorksheet oWorkSheet)
{
  return new WorkSheetProxy(this, oWorkSheet);
}

public WorkSheetProxy NewWorkSheetProxyByName(string sheetName)
{
  return new WorkSheetProxy(this, this.workbook.Worksheet(sheetName));
}
}
}
