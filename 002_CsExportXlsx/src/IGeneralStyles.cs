/*
 * Declares a shared contract for objects that style cells (fill, number and date formats, font
 * attributes), save the workbook in several formats and operate on ranges. Implementers hand back
 * either raw ClosedXML ranges or the RangeProxy wrapper.
 */
using ClosedXML.Excel;

namespace CsExportXlsx
{
    #region GeneralStyle

    public interface IGeneralStyles
    {
        /// <summary>
        /// Colours are given as hex strings, the same convention FontColor uses.
        /// </summary>
        void SetBackGroundColor(string cHexValue);
        string NumberFormat { get; set; }
        int NumberFormatId { get; set; }

        string DateFormat { get; set; }
        bool FontBold { get; set; }
        bool FontItalic { get; set; }
        bool FontStrikethrough { get; set; }
        int FontUnderline { get; set; }
        void FontColor(string cHexValue);
        string FontName { get; set; }
        double FontSize { get; set; }

        int FontSizeInt { get; set; }

        void SaveAsXml(string fileName);
        void SaveAsCsv(string fileName, bool VFPDate);
        void SaveAsTabDelimited(string fileName, bool VFPDate);
        void SaveAs(string file, string themeName = "");



        void Delete(int ShiftCells);

        IXLRange AsRange();
        IXLRange Merge();

        IXLRange Range(string rangeAddress);


        /// <summary>
        /// Where Range returns the raw ClosedXML range for an address, this returns the wrapper
        /// type instead.
        /// </summary>
        RangeProxy NewRangeProxy(string rangeAddress);



    }

    #endregion GeneralStyle
}
