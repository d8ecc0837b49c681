/*
 * Reads one cell of the workbook as a typed value, addressed by 1-based sheet position, row number
 * and column letters such as "B". Each getter looks up the sheet and cell anew and leaves the
 * conversion to ClosedXML, so a cell whose content does not fit the requested type makes the
 * library throw.
 */
using System.Data;
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;
using System.Text;
using System.Linq.Expressions;


namespace CsExportXlsx
{
  public partial class csExportHelper
  {
    public string GetString(int nWorkSheet, int row, string column)
    {
      var ws = this.workbook.Worksheet(nWorkSheet);
      var cell = ws.Cell(row, column);
        return cell.GetString();
    }
    public double GetNumber(int nWorkSheet, int row, string column)
    {
      var ws = this.workbook.Worksheet(nWorkSheet);
      var cell = ws.Cell(row, column);
        return cell.GetDouble();
    }
    public int GetInt(int nWorkSheet, int row, string column)
    {
      var ws = this.workbook.Worksheet(nWorkSheet);
      var cell = ws.Cell(row, column);
        return cell.GetValue<int>();
    }
    public DateTime GetDateTime(int nWorkSheet, int row, string column)
    {
      var ws = this.workbook.Worksheet(nWorkSheet);
      var cell =  ws.Cell(row, column);
      return cell.GetDateTime();
    }
    public bool GetBool(int nWorkSheet, int row, string column)
    {
      var ws = this.workbook.Worksheet(nWorkSheet);
      var cell = ws.Cell(row, column);
        return cell.GetBoolean();
    }
  }
}
