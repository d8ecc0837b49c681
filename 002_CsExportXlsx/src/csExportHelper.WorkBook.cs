/*
 * These members forward calls to the ClosedXML workbook held in the shared workbook field, so
 * callers can drive it through the helper. Calls that yield a worksheet, cell, range or table pass
 * the result and this helper into WorkSheetProxy, CellProxy, RangeProxy or TableProxy. The lock
 * and date-system setters return the helper, so calls can be chained. The Protect family picks the
 * algorithm, password and allowed elements, and the Unprotect pair lifts protection.
 */
using System.Data;
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;
using System.Globalization;

namespace CsExportXlsx;

public partial class csExportHelper
{

    public void AddWorksheetD (DataSet dataSet)
    {
        // Each table in the set becomes its own worksheet.
        workbook.AddWorksheet(dataSet);
    }

    public void AddWorksheetE (IXLWorksheet worksheet)
    {
        workbook.AddWorksheet(worksheet);
    }

    /// <summary>
    /// The sheet is built from the table's rows and columns, and the new sheet comes back wrapped
    /// with this helper rather than as a bare IXLWorksheet.
    /// </summary>
    public WorkSheetProxy AddWorksheetF (DataTable dataTable)
    {
        return workbook.AddWorksheet(dataTable).WorkSheetProxy(this);

    }

    public WorkSheetProxy AddWorksheetG (DataTable dataTable, string sheetName)
    {
        return workbook.AddWorksheet(dataTable, sheetName).WorkSheetProxy(this);
    }

    /// <summary>
    /// Both names go to ClosedXML unchanged: sheetName names the worksheet and tableName names the
    /// Excel table created on it.
    /// </summary>
    public WorkSheetProxy AddWorksheetH (DataTable dataTable, string sheetName, string tableName)
    {

        return workbook.AddWorksheet(dataTable, sheetName, tableName).WorkSheetProxy(this);

    }

    public CellProxy Cell (string namedCell)
    {
        return workbook.Cell(namedCell).CellProxy(this);
    }

    /// <summary>
    /// Unlike Cell, the plural lookups return ClosedXML collections directly, with no proxy
    /// wrapping.
    /// </summary>
    public IXLCells Cells (string namedCells)
    {
        return workbook.Cells(namedCells);
    }

    public IXLCustomProperty CustomProperty (string name)
    {
        return workbook.CustomProperty(name);
    }

    public XLCellValue Evaluate (string expression)
    {
        return workbook.Evaluate(expression);
    }

    public IXLCells FindCells (Func<IXLCell, bool> predicate)
    {
        return workbook.FindCells(predicate);
    }

    public IXLColumns FindColumns (Func<IXLColumn, bool> predicate)
    {
        return workbook.FindColumns(predicate);
    }

    public IXLRows FindRows (Func<IXLRow, bool> predicate)
    {
        return workbook.FindRows(predicate);
    }

    public IXLDefinedName NamedRange (string rangeName)
    {
        return workbook.NamedRange(rangeName);
    }

    public RangeProxy Range (string range)
    {
        return workbook.Range(range).RangeProxy(this);
    }

    /// <summary>
    /// ClosedXML assigns ws from the sheet part of the full address before the range is wrapped, so
    /// the caller gets both the proxy and the owning sheet.
    /// </summary>
    public RangeProxy RangeFromFullAddress (string rangeAddress, out IXLWorksheet ws)
    {
        return workbook.RangeFromFullAddress(rangeAddress, out ws).RangeProxy(this);
    }

    public IXLRanges Ranges (string ranges)
    {
        return workbook.Ranges(ranges);
    }

    public void RecalculateAllFormulas ()
    {
        workbook.RecalculateAllFormulas();
    }

    /// <summary>
    /// By default the search is ordinal and looks only at cell values; pass searchFormulae true to
    /// look at formula text as well.
    /// </summary>
    public IEnumerable<IXLCell> Search (string searchText,
        CompareOptions compareOptions = CompareOptions.Ordinal,
        bool searchFormulae = false)
    {
        return workbook.Search(searchText, compareOptions, searchFormulae);
    }

    public csExportHelper SetLockStructure (bool value)
    {
        // Returning this after each setter lets calls chain, as in
        // SetLockStructure(true).SetLockWindows(true).
        workbook.SetLockStructure(value);
        return this;
    }

    public csExportHelper SetLockWindows (bool value)
    {
        workbook.SetLockWindows(value);
        return this;
    }

    /// <summary>
    /// The parameterless form uses ClosedXML's own overload; SetUse1904DateSystemA lets the caller
    /// pass the flag explicitly.
    /// </summary>
    public csExportHelper SetUse1904DateSystem ()
    {
        workbook.SetUse1904DateSystem();
        return this;
    }

    public csExportHelper SetUse1904DateSystemA (bool value)
    {
        workbook.SetUse1904DateSystem(value);
        return this;
    }

    public TableProxy Table (string tableName, StringComparison comparisonType = StringComparison.OrdinalIgnoreCase)
    {

        // Matching ignores case by default, so "Sales" and "SALES" find the same table.
        return workbook.Table(tableName, comparisonType).TableProxy(this);

    }

    public bool IsWorksheetExists (string name)
    {
        // This answers by name without throwing, unlike Worksheet(name), which throws for a
        // missing sheet.
        IXLWorksheet? _; return workbook.TryGetWorksheet(name, out _);
    }

    /// <summary>
    /// The byte value selects the allowed elements: 0 gives Nothing, 1 Structure, 2 Windows, and 3
    /// both. Values above 3 are clamped to 3.
    /// </summary>
    public IXLWorkbookProtection Protect (byte allowedElements = 3)
    {


        // After clamping, the final else branch cannot be reached.
        if (allowedElements > 3)
        {
            // For example, 200 becomes 3 and so protects both structure and windows.
            allowedElements = 3;
        }


        if (allowedElements == 0)
        {
            return this.workbook.Protect(XLWorkbookProtectionElements.None);
        }

        else if (allowedElements == 1)
        {
            return this.workbook.Protect(XLWorkbookProtectionElements.Structure);
        }

        else if (allowedElements == 2)
        {
            return this.workbook.Protect(XLWorkbookProtectionElements.Windows);
        }

        else if (allowedElements == 3)
        {
            // The value 3 stands for the cases 1 and 2 together, so both flags are OR-ed into one
            // protection.
            return this.workbook.Protect(XLWorkbookProtectionElements.Structure | XLWorkbookProtectionElements.Windows);
        }

        else
        {
            return this.workbook.Protect(XLWorkbookProtectionElements.None);
        }

    }

    public IXLWorkbookProtection ProtectA (XLProtectionAlgorithm.Algorithm algorithm = XLProtectionAlgorithm.Algorithm.SHA512)
    {
        // Only the algorithm is chosen here; the allowed elements come from the ClosedXML overload
        // that takes just an algorithm.
        return this.workbook.Protect(algorithm);
    }

    public IXLWorkbookProtection ProtectB (XLProtectionAlgorithm.Algorithm algorithm, XLWorkbookProtectionElements allowedElements)
    {
        // Unlike Protect, this takes the elements as ClosedXML flags directly, so any combination
        // can be passed without the byte mapping.
        return this.workbook.Protect(algorithm, allowedElements);
    }

    /// <summary>
    /// A null password applies protection without a password.
    /// </summary>
    public IXLWorkbookProtection ProtectC (string? password, XLProtectionAlgorithm.Algorithm algorithm = XLProtectionAlgorithm.Algorithm.SHA512)
    {
        return this.workbook.Protect(password, algorithm);
    }

    public IXLWorkbookProtection ProtectD (string? password, XLProtectionAlgorithm.Algorithm algorithm, XLWorkbookProtectionElements allowedElements)
    {
        // This is the most explicit form: password, algorithm and elements all go straight
        // through.
        return this.workbook.Protect(password, algorithm, allowedElements);
    }

    public IXLWorkbookProtection Unprotect ()
    {
        // The parameterless form calls ClosedXML without a password, while UnprotectA passes one.
        return this.workbook.Unprotect();
    }

    public IXLWorkbookProtection UnprotectA (string password)
    {
        return this.workbook.Unprotect(password);
    }

}
