using System.Data;
using System.Text;
using ClosedXML.Excel;

namespace CsExportXlsx
{
    /// <summary>
    /// Serviço de formatação e exportação de itens XLRangeBase
    /// </summary>
    public static class ItemStyleService
    {
        /// <summary>
        /// Altera a cor de fundo da célula
        /// </summary>
        public static IXLRangeBase SetBackGroundColor(IXLRangeBase item, string hexValue)
        {
            // The string is parsed by XLColor.FromHtml, so it should be an HTML colour such as
            // "#FF0000"; the fill applies to every cell in the range.
            item.Style.Fill.BackgroundColor = XLColor.FromHtml(hexValue);
            return item;
        }

        public static IXLRangeBase BottomBorder(IXLRangeBase item, byte value)
        {
            // The byte is cast straight to XLBorderStyleValues with no range check, so the caller
            // must send the numeric value of the enum member it wants.
            item.Style.Border.BottomBorder = (XLBorderStyleValues)value;
            return item;
        }

        /// <summary>
        /// Altera o nome da fonte da célula
        /// </summary>
        public static IXLRangeBase SetFontName(IXLRangeBase item, string cValue)
        {
            item.Style.Font.SetFontName(cValue);
            return item;
        }

        /// <summary>
        /// Altera o alinhamento vertical da célula indicada
        /// </summary>
        public static IXLRangeBase SetVerticalAlignment(IXLRangeBase item, byte value)
        {
            item.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return item;
        }

        /// <summary>
        /// Altera o alinhamento horizontal da célula indicada
        /// </summary>
        public static IXLRangeBase SetHorizontalAlignment(IXLRangeBase item, byte value)
        {
            item.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return item;
        }

        /// <summary>
        /// Altera o tamanho da fonte da célula indicada
        /// </summary>
        public static IXLRangeBase SetFontSize(IXLRangeBase item, double nValue)
        {
            item.Style.Font.SetFontSize(nValue);
            return item;
        }

        /// <summary>
        /// Muda o status da fonte para Negrito da célula indicada
        /// </summary>
        public static IXLRangeBase SetFontBold(IXLRangeBase item, bool lStyle)
        {
            item.Style.Font.SetBold(lStyle);
            return item;
        }

        /// <summary>
        /// Muda o status da fonte para Itálico da célula indicada
        /// </summary>
        public static IXLRangeBase SetFontItalic(IXLRangeBase item, bool lStyle)
        {
            item.Style.Font.SetItalic(lStyle);
            return item;
        }

        /// <summary>
        /// Muda o status da fonte para Tachado da célula indicada
        /// </summary>
        public static IXLRangeBase SetFontStrikethrough(IXLRangeBase item, bool lStyle)
        {
            item.Style.Font.SetStrikethrough(lStyle);
            return item;
        }

        /// <summary>
        /// Muda o status da fonte para Sublinhado da célula indicada
        /// </summary>
        public static IXLRangeBase SetFontUnderline(IXLRangeBase item, int lStyle = 3)
        {
            // The default of 3 is Single; any int is cast to XLFontUnderlineValues, so the caller
            // chooses the underline kind by its enum number.
            item.Style.Font.SetUnderline((XLFontUnderlineValues)lStyle);
            return item;
        }

        /// <summary>
        /// Altera a cor da fonte da célula
        /// </summary>
        public static IXLRangeBase SetFontColor(IXLRangeBase item, string cHexValue)
        {
            item.Style.Font.SetFontColor(XLColor.FromHtml(cHexValue));
            return item;
        }

        /// <summary>
        /// The colour as System.Drawing gives it; a theme colour, as in the default font of a file
        /// saved by Excel, is looked up in the workbook's theme.
        /// </summary>
        public static System.Drawing.Color ToColor(this XLColor color, IXLWorksheet sheet)
        {
            return color.ColorType == XLColorType.Theme ? sheet.Workbook.Theme.ResolveThemeColor(color.ThemeColor).Color : color.Color;
        }

        /// <summary>
        /// Altera o formato do número indicado
        /// </summary>
        public static IXLRangeBase SetNumberFormat(IXLRangeBase item, string cStyle)
        {
            item.Style.NumberFormat.SetFormat(cStyle);
            return item;
        }

        /// <summary>
        /// Altera o formato da data indicada
        /// </summary>
        public static IXLRangeBase SetDateFormat(IXLRangeBase item, string cStyle)
        {
            item.Style.DateFormat.SetFormat(cStyle);
            return item;
        }

        /// <summary>
        /// Converte o range para dataTable
        /// </summary>
        public static DataTable ToDataTable(IXLRangeBase item, string tableName = "tabela", bool useSimpleFieldName = false)
        {
            // The range is first turned into an IXLRange because the table conversion is defined
            // there; useSimpleFieldName is passed through to ToDataTable unchanged.
            return item.AsRange().ToDataTable(tableName, useSimpleFieldName);

        }

        public static IXLRangeBase SaveAsXml(IXLRangeBase item, string fileName, bool useSimpleFieldName = false)
        {
            DataTable dt = ToDataTable(item:item, useSimpleFieldName: useSimpleFieldName);
            // WriteSchema puts the table schema in the same file as the data, so the file can be
            // read back with its column types.
            dt.WriteXml(fileName, XmlWriteMode.WriteSchema);
            return item;

        }

        public static IXLRangeBase SaveAsCsv(IXLRangeBase item, string fileName, bool VFPDate = false, bool useSimpleFieldName=false)
        {
            DataTable dt = ToDataTable(item: item, useSimpleFieldName: useSimpleFieldName);
            // The VFPDate flag is passed on to GetCsvString, which decides how date values are
            // written.
            StringBuilder cs = dt.GetCsvString(VFPDate);
            // Writing the file is left to DataTableExt.SaveStringBuilderData, so encoding and
            // overwrite behaviour come from there.
            DataTableExt.SaveStringBuilderData(cs, fileName);
            return item;

        }
        public static IXLRangeBase SaveAsTabDelimited(IXLRangeBase item, string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            DataTable dt = ToDataTable(item: item, useSimpleFieldName: useSimpleFieldName);
            // The same steps as SaveAsCsv, except that GetTabDelimitedString builds the text.
            StringBuilder cs = dt.GetTabDelimitedString(VFPDate);
            DataTableExt.SaveStringBuilderData(cs, fileName);
            return item;

        }



    }
}
