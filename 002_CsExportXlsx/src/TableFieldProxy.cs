/*
 * Wraps one ClosedXML table field, a column of an Excel table, together with a csExportHelper, and
 * forwards its members. Column, cell and table results are passed with the helper to the
 * RangeColumnProxy, CellProxy and TableProxy extensions. DataCells stays a raw IXLCells.
 * TotalsRowFunction is exposed as a string and mapped to XLTotalsRowFunction by a private switch.
 */
using System;

using ClosedXML.Excel;

using CsExportXlsx;

namespace CsExportXlsx
{

   public class TableFieldProxy
   {
      private IXLTableField tablefield;
      private csExportHelper helper;

      /// <summary>
      /// Private so that no proxy can be created without a field. Without one, tablefield would
      /// stay null and every member would fail.
      /// </summary>
      private TableFieldProxy()
      { }

      public TableFieldProxy( csExportHelper _helper, IXLTableField tablefield )
      {
         helper = _helper;
         this.tablefield = tablefield;
      }

      public IXLTableField AsTableField()
      {
         return tablefield;
      }

      public RangeColumnProxy Column { get { return tablefield.Column.RangeColumnProxy( helper ); } }
      public IXLCells DataCells { get { return tablefield.DataCells; } }
      public CellProxy TotalsCell { get { return tablefield.TotalsCell.CellProxy( helper ); } }
      public CellProxy HeaderCell { get { return tablefield.HeaderCell.CellProxy( helper ); } }
      public int Index { get { return tablefield.Index; } }
      public string Name { get { return tablefield.Name; } set { tablefield.Name = value; } }
      public TableProxy Table { get { return tablefield.Table.TableProxy( helper ); } }

      public string TotalsRowFormulaA1 { get { return tablefield.TotalsRowFormulaA1; } set { tablefield.TotalsRowFormulaA1 = value; } }
      public string TotalsRowFormulaR1C1 { get { return tablefield.TotalsRowFormulaR1C1; } set { tablefield.TotalsRowFormulaR1C1 = value; } }
      /// <summary>
      /// The getter yields the enum member name, e.g. "Maximum", while the setter also accepts the
      /// aliases "Avg", "Max" and "Min". So "Max" written reads back as "Maximum".
      /// </summary>
      public string TotalsRowFunction { get { return tablefield.TotalsRowFunction.ToString(); } set { tablefield.TotalsRowFunction = ConvertStringToXLTotalsRowFunction( value ); } }
      public string TotalsRowLabel { get { return tablefield.TotalsRowLabel; } set { tablefield.TotalsRowLabel = value; } }

      public void Delete()
      {
         tablefield.Delete();
      }

      public bool IsConsistentDataType()
      {
         return tablefield.IsConsistentDataType();
      }

      public bool IsConsistentFormula()
      {
         return tablefield.IsConsistentFormula();
      }

      public bool IsConsistentStyle()
      {
         return tablefield.IsConsistentStyle();
      }

      /// <summary>
      /// Matching is exact and case-sensitive. "sum" or a null name falls to default and throws
      /// ArgumentException before the field is assigned, leaving its function unchanged.
      /// </summary>
      private XLTotalsRowFunction ConvertStringToXLTotalsRowFunction( string functionName )
      {
         switch( functionName)
         {
            case "Average":
               return XLTotalsRowFunction.Average;
            case "Avg":
               return XLTotalsRowFunction.Average;
            case "Count":
               return XLTotalsRowFunction.Count;
            case "CountNumbers":
               return XLTotalsRowFunction.CountNumbers;
            case "Max":
               return XLTotalsRowFunction.Maximum;
            case "Maximum":
               return XLTotalsRowFunction.Maximum;
            case "Min":
               return XLTotalsRowFunction.Minimum;
            case "Minimum":
               return XLTotalsRowFunction.Minimum;
            case "Sum":
               return XLTotalsRowFunction.Sum;
            case "StandardDeviation":
               return XLTotalsRowFunction.StandardDeviation;
            case "Variance":
               return XLTotalsRowFunction.Variance;
            case "None":
               return XLTotalsRowFunction.None;
            default:
               throw new ArgumentException( "Invalid function name: " + functionName );
         }
      }
   }
}
