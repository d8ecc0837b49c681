using System;
using System.Linq;
using GemBox.Document;
using GemBox.Document.Tables;

namespace csExportDocx
{
    /// <summary>
    /// Wraps one table of the document together with the helper that made it, and builds the table
    /// and cell paragraph styles the helper's tables use.
    /// </summary>
    public class DocumentTableProxy
    {
        private readonly DocumentHelper helper;
        private readonly Table table;

        public DocumentTableProxy(DocumentHelper _helper, Table _table)
        {
            helper = _helper;
            table = _table;
        }

        public Table GetTable()
        {
            return table;
        }

        /// <summary>
        /// Turns the named style options on (value true) or off (false), for example
        /// "FirstRow, BandedRows"; a name that is no option throws.
        /// </summary>
        public DocumentTableProxy UpdateTableStyleOptions(bool value, string options)
        {
            var flags = options.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                               .Select(name => Enum.Parse<TableStyleOptions>(name, true))
                               .Aggregate(TableStyleOptions.None, (all, option) => all | option);
            if (value)
                table.TableFormat.StyleOptions |= flags;
            else
                table.TableFormat.StyleOptions &= ~flags;
            return this;
        }

        /// <summary>
        /// The document's "VfpGridTable4Accent3" table style with the given font size, added on
        /// first use; header row, first column and banded rows are emphasised.
        /// </summary>
        public static TableStyle VfpGridTable4Accent3Style(DocumentModel document, double fontSize)
        {
            const string name = "VfpGridTable4Accent3";
            if (document.Styles[name] is not TableStyle style)
            {
                style = new TableStyle(name);
                style.TableFormat.StyleOptions = TableStyleOptions.FirstRow | TableStyleOptions.LastRow | TableStyleOptions.FirstColumn
                                                 | TableStyleOptions.LastColumn | TableStyleOptions.BandedRows;
                document.Styles.Add(style);
            }
            style.CharacterFormat.Size = fontSize;
            return style;
        }

        /// <summary>
        /// The document's "VfpTableNormal" paragraph style for table cells: Normal with the given
        /// font size and no space before or after, added on first use.
        /// </summary>
        public static ParagraphStyle CreateTableNormalParagraphStyle(DocumentModel document, double fontSize)
        {
            const string name = "VfpTableNormal";
            if (document.Styles[name] is not ParagraphStyle style)
            {
                style = new ParagraphStyle(name) { BaseStyle = (ParagraphStyle)document.Styles.GetOrAdd(StyleTemplateType.Normal) };
                document.Styles.Add(style);
            }
            style.CharacterFormat.Size = fontSize;
            style.ParagraphFormat.SpaceBefore = 0;
            style.ParagraphFormat.SpaceAfter = 0;
            return style;
        }
    }
}
