using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx
{
    public partial class csExportHelper
    {
        public csExportHelper SetFormula(int nWorkSheet, int row, string column, string formula)
        {
            var ws = this.workbook.Worksheet(nWorkSheet);
            var cell = ws.Cell(row, column);
            // The formula is stored without evaluation, and errors surface only when it is
            // calculated.
            cell.FormulaA1 = formula;

            return this;
        }



        #region workbook methods

        /// <summary>
        /// Metoda koja postavlja širinu kolone u radnom listu.
        /// </summary>
        /// <param name="nWorkSheet">Broj radnog lista.</param>
        /// <param name="nColumn">Broj kolone.</param>
        /// <param name="width">Širina kolone.</param>
        /// <returns>Instancu trenutnog objekta.</returns>
        public csExportHelper SetColWidth(int nWorkSheet, int nColumn, double width)
        {
            var worksheet = this.GetWorkSheet(nWorkSheet);
            var column = worksheet.Column(nColumn);
            column.Width = width;

            return this;
        }




        #endregion

        #region dataproxy specific

        /// <summary>
        /// Izdvaja specifične kolone u novi radni list.
        /// </summary>
        /// <param name="nWorkSheet">Broj izvornog radnog lista.</param>
        /// <param name="jsonColumns">JSON niz sa indeksima kolona koje treba izdvojiti</param>
        /// <param name="targetHelper">Ciljni helper (ako nije određen, koristi trenutni)</param>
        /// <param name="newSheetName">Ime novog radnog lista (opciono)</param>
        /// <returns>Novi WorkSheetProxy sa izdvojenim kolonama</returns>
        public WorkSheetProxy ExtractColumnsToNewSheet(int nWorkSheet, string jsonColumns, csExportHelper targetHelper = null, string newSheetName = "")
        {
            // Deserijalizacija JSON niza u listu indeksa kolona
            var columnIndexes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(jsonColumns) ?? new List<int>();

            // Null JSON deserializes to an empty list and is rejected here, along with "[]".
            if (columnIndexes.Count == 0)
            {
                throw new ArgumentException("Lista kolona ne sme biti prazna.", nameof(jsonColumns));
            }

            // Dobavi izvorni radni list
            var sourceWorksheet = this.GetWorkSheet(nWorkSheet);

            // Odredi ciljni helper
            var actualTargetHelper = targetHelper ?? this;
            var targetWorkbook = actualTargetHelper.workbook;

            // Generiši ime za novi sheet ako nije određeno
            if (string.IsNullOrEmpty(newSheetName))
            {
                // The generated name holds the source sheet number and a timestamp to the second,
                // within the 31 characters a sheet name may have. Two calls within the same second
                // clash and AddWorksheet throws.
                newSheetName = $"Extracted_{nWorkSheet}_{DateTime.Now:yyyyMMdd_HHmmss}";
            }

            // Kreiraj novi radni list
            var newWorksheet = targetWorkbook.AddWorksheet(newSheetName);

            // Odredi raspon podataka (samo do poslednjeg korišćenog reda u izvornom sheet-u)
            int lastRow = sourceWorksheet.LastRowUsed()?.RowNumber() ?? 1;

            // Kopiraj izabrane kolone u novi sheet
            int newColumnIndex = 1;
            foreach (int sourceColumnIndex in columnIndexes)
            {
                // Indexes are 1-based sheet columns, and they are copied in list order, so [3,1]
                // puts column 3 first.
                var sourceColumn = sourceWorksheet.Column(sourceColumnIndex);
                var targetColumn = newWorksheet.Column(newColumnIndex);

                // Kopiraj sadržaj kolone (samo do poslednjeg korišćenog reda)
                var sourceRange = sourceWorksheet.Range(sourceWorksheet.Cell(1, sourceColumnIndex).Address, sourceWorksheet.Cell(lastRow, sourceColumnIndex).Address);
                var targetRange = newWorksheet.Range(newWorksheet.Cell(1, newColumnIndex).Address, newWorksheet.Cell(lastRow, newColumnIndex).Address);

                // Values and formatting are copied cell by cell, and the copied range stops at the
                // last used row of the whole sheet.
                sourceRange.CopyTo(targetRange);

                // Kopiraj širinu kolone
                targetColumn.Width = sourceColumn.Width;

                newColumnIndex++;
            }

            // Konvertuj u WorkSheetProxy i vrati
            return new WorkSheetProxy(actualTargetHelper, newWorksheet);
        }

        /// <summary>
        /// Menja ime postojećeg radnog lista.
        /// </summary>
        /// <param name="oldName">Staro ime radnog lista.</param>
        /// <param name="newName">Novo ime radnog lista.</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper RenameWorksheets(string oldName, string newName)
        {
            // Dobavi radni list po imenu
            var worksheet = this.workbook.Worksheet(oldName);

            // Promeni ime radnog lista
            worksheet.Name = newName;

            return this;
        }

        /// <summary>
        /// Postavlja određeni radni list aktivnim u workbook-u.
        /// </summary>
        /// <param name="sheetName">Ime radnog lista koji treba da postane aktivan.</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper SetActiveWorksheet(string sheetName)
        {
            var worksheet = this.workbook.Worksheet(sheetName);
            worksheet.SetTabActive();
            return this;
        }

        /// <summary>
        /// Kopira radni list u drugi workbook.
        /// </summary>
        /// <param name="sheetName">Ime radnog lista koji se kopira.</param>
        /// <param name="targetHelper">Ciljni helper u koji se sheet kopira (ako je null, kopira u isti workbook).</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper CopyWorksheet(string sheetName, csExportHelper? targetHelper = null)
        {
            // The cast assumes the target is a concrete XLWorkbook and throws for any other
            // IXLWorkbook implementation.
            var targetWorkbook = (XLWorkbook)(targetHelper?.workbook ?? this.workbook);
            var sourceWorksheet = this.workbook.Worksheet(sheetName);

            if (ReferenceEquals(targetWorkbook, this.workbook))
            {
                // Kopiraj u isti workbook
                sourceWorksheet.CopyTo(sheetName + "_Copy");
            }
            else
            {
                // Kopiraj u drugi workbook
                sourceWorksheet.CopyTo(targetWorkbook);
            }

            return this;
        }

        /// <summary>
        /// Briše radni list po imenu.
        /// </summary>
        /// <param name="sheetName">Ime radnog lista koji treba obrisati.</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper DeleteWorksheetByName(string sheetName)
        {
            var worksheet = this.workbook.Worksheet(sheetName);
            // Deleting shifts the positions of later sheets down by one, so saved sheet numbers
            // become wrong.
            worksheet.Delete();
            return this;
        }

        /// <summary>
        /// Briše radni list po indeksu.
        /// </summary>
        /// <param name="sheetIndex">Indeks (pozicija) radnog lista koji treba obrisati.</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper DeleteWorksheet(int sheetIndex)
        {
            var worksheet = this.workbook.Worksheet(sheetIndex);
            worksheet.Delete();
            return this;
        }

        /// <summary>
        /// Zaštiti workbook lozinkom.
        /// </summary>
        /// <param name="password">Lozinka za zaštitu (opciono).</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper ProtectWorkbook(string? password = null)
        {
            // Without a password, this only applies ClosedXML's default protection settings, and
            // anyone can remove it.
            this.workbook.Protect(password);
            return this;
        }

        /// <summary>
        /// Uklanja zaštitu sa workbook-a.
        /// </summary>
        /// <param name="password">Lozinka ako je workbook zaštićen.</param>
        /// <returns>Trenutna instanca csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper UnprotectWorkbook(string? password = null)
        {
            this.workbook.Unprotect(password);
            return this;
        }
        #endregion
    }


}
