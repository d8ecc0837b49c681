/*
 * Extension methods that wrap ClosedXML worksheets, cells, tables, columns, rows, ranges and table
 * fields, plus ADO.NET DataTables, in their matching proxy classes, so callers can write
 * cell.CellProxy(helper). Each call builds a new proxy, passing the shared csExportHelper first
 * and the wrapped object second. Nothing is cached, so two calls produce two distinct proxies over
 * the same object.
 */
using System.Data;
using ClosedXML.Excel;

namespace CsExportXlsx
{
    public static class XlsxTypesExt
    {
        public static WorkSheetProxy WorkSheetProxy(this IXLWorksheet instance, csExportHelper helper)
        {
            // Target-typed new takes its type, WorkSheetProxy, from the return type; every proxy
            // constructor here takes the helper before the instance.
            return new(helper, instance);
        }


        public static CellProxy CellProxy(this IXLCell instance, csExportHelper helper)
        {
            return new(helper, instance);
        }



        public static TableProxy TableProxy(this IXLTable instance, csExportHelper helper)
        {
            return new(helper, instance);
        }


        public static ColumnProxy ColumnProxy(this IXLColumn instance, csExportHelper helper)
        {
            return new(helper, instance);
        }


        public static RangeColumnProxy RangeColumnProxy(this IXLRangeColumn instance, csExportHelper helper)
        {
            return new(helper, instance);
        }



        public static RangeProxy RangeProxy(this IXLRange instance, csExportHelper helper)
        {
            return new(helper, instance);
        }


        /// <summary>
        /// Accepts the base range interface, so range kinds without a dedicated method here can
        /// still be wrapped.
        /// </summary>
        public static RangeBaseProxy RangeBaseProxy(this IXLRangeBase instance, csExportHelper helper)
        {
            return new(helper, instance);
        }


        public static RowProxy RowProxy(this IXLRow instance, csExportHelper helper)
        {
            return new(helper, instance);
        }




        public static RangeRowProxy RangeRowProxy(this IXLRangeRow instance, csExportHelper helper)
        {
            return new(helper, instance);
        }




        public static TableFieldProxy TableFieldProxy(this IXLTableField instance, csExportHelper helper)
        {
            return new(helper, instance);
        }




        /// <summary>
        /// The one extension on a non-ClosedXML type: it wraps a System.Data DataTable.
        /// </summary>
        public static DataTableProxy DataTableProxy(this DataTable instance, csExportHelper helper)
        {
            return new(helper, instance);
        }


    }
}
