using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx
{
    public partial class csExportHelper
    {
        public WorkSheetProxy WorksheetByName(string name) =>
    this.workbook.Worksheet(name).WorkSheetProxy(this);

        public WorkSheetProxy Worksheet(int position) =>
            this.workbook.Worksheet(position).WorkSheetProxy(this);


        /// <summary>
        /// workbook.AddWorksheet
        /// </summary>
        /// <returns>WorkSheetProxy.</returns>
        public WorkSheetProxy AddWorksheet() => workbook.AddWorksheet().WorkSheetProxy(this);

        /// <summary>
        /// workbook.AddWorksheet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>WorkSheetProxy.</returns>
        public WorkSheetProxy AddWorksheetA(string name = "") =>
            string.IsNullOrEmpty(name) ? workbook.AddWorksheet().WorkSheetProxy(this) :
            workbook.AddWorksheet(name).WorkSheetProxy(this);

        /// <summary>
        /// workbook.AddWorksheet(int position)
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>WorkSheetProxy.</returns>
        public WorkSheetProxy AddWorksheetB(int position) =>
            workbook.AddWorksheet(position).WorkSheetProxy(this);

        /// <summary>
        /// workbook.AddWorksheet(string sheetName, int position)
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <param name="position">The position.</param>
        /// <returns>WorkSheetProxy.</returns>
        public WorkSheetProxy AddWorksheetC(string sheetName, int position) =>
            workbook.AddWorksheet(sheetName, position).WorkSheetProxy(this);

    }
}
