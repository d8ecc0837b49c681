// Stand-in for GemBox.Document (see Core.cs): tables, table styles and inline picture layout.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GemBox.Document.Tables
{
    /// <summary>
    /// Table, row and cell elements nest through ElementCollection, and each clones its formats
    /// and, when asked, its children into a target document. A table's text is its rows: cells are
    /// joined by tabs and each row ends in CR LF. TableWidthUnit here has only Auto and Percentage,
    /// while GemBox.Document also has a point unit.
    /// </summary>
    public enum TableWidthUnit { Auto, Percentage }

    [Flags]
    public enum TableStyleOptions { None = 0, FirstRow = 1, LastRow = 2, FirstColumn = 4, LastColumn = 8, BandedRows = 16, BandedColumns = 32 }

    public struct TableWidth
    {
        public TableWidth(double value, TableWidthUnit unit) { Value = value; Unit = unit; }
        public double Value { get; }
        public TableWidthUnit Unit { get; }
    }

    public class TableFormat
    {
        public TableStyle Style { get; set; }
        public TableStyleOptions StyleOptions { get; set; }
        public TableWidth PreferredWidth { get; set; }
        public HorizontalAlignment Alignment { get; set; }

        internal TableFormat Clone() => (TableFormat)MemberwiseClone();
    }

    public class TableStyle : Style
    {
        public TableStyle(string name) : base(name) { }
        public TableFormat TableFormat { get; } = new TableFormat();
        public CharacterFormat CharacterFormat { get; set; } = new CharacterFormat();

        internal override Style Clone()
        {
            var copy = new TableStyle(Name) { CharacterFormat = CharacterFormat.Clone() };
            copy.TableFormat.StyleOptions = TableFormat.StyleOptions;
            return copy;
        }
    }

    public class Table : Block
    {
        public Table(DocumentModel document) : base(document)
        {
            Rows = new ElementCollection<TableRow>(this);
        }

        public override ElementType ElementType => ElementType.Table;
        public ElementCollection<TableRow> Rows { get; }
        public TableFormat TableFormat { get; private set; } = new TableFormat();
        internal override IEnumerable<Element> Children => Rows;
        internal override string Text => string.Concat(Rows.Select(r => r.Text));

        public new Table Clone(bool cloneChildren) => (Table)base.Clone(cloneChildren);

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new Table(document) { TableFormat = TableFormat.Clone() };
            if (cloneChildren) foreach (var row in Rows) copy.Rows.Add((TableRow)row.CloneTo(document, true));
            return copy;
        }
    }

    public class TableRow : Element
    {
        public TableRow(DocumentModel document) : base(document)
        {
            Cells = new ElementCollection<TableCell>(this);
        }

        public override ElementType ElementType => ElementType.TableRow;
        public ElementCollection<TableCell> Cells { get; }
        internal override IEnumerable<Element> Children => Cells;
        internal override string Text => string.Join("\t", Cells.Select(c => c.Text)) + "\r\n";

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new TableRow(document);
            if (cloneChildren) foreach (var cell in Cells) copy.Cells.Add((TableCell)cell.CloneTo(document, true));
            return copy;
        }
    }

    public class TableCell : Element
    {
        public TableCell(DocumentModel document) : base(document)
        {
            Blocks = new ElementCollection<Block>(this);
        }

        public TableCell(DocumentModel document, params Block[] blocks) : this(document)
        {
            foreach (var block in blocks) Blocks.Add(block);
        }

        public override ElementType ElementType => ElementType.TableCell;
        public ElementCollection<Block> Blocks { get; }
        public int ColumnSpan { get; set; } = 1;
        internal override IEnumerable<Element> Children => Blocks;
        internal override string Text => string.Join("\r\n", Blocks.Select(b => b.Text));

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new TableCell(document) { ColumnSpan = ColumnSpan };
            if (cloneChildren) foreach (var block in Blocks) copy.Blocks.Add((Block)block.CloneTo(document, true));
            return copy;
        }
    }
}

namespace GemBox.Document.Drawing
{
    public class InlineLayout
    {
        public InlineLayout(Size size) { Size = size; }
        public Size Size { get; }
    }
}
