// Stand-in for GemBox.Document (see Core.cs): paragraphs, inlines, formats, styles and content ranges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GemBox.Document.Drawing;
using GemBox.Document.Tables;

namespace GemBox.Document
{
    /// <summary>
    /// Runs, special characters, fields, hyperlinks and pictures each give their text through
    /// TextOf, which ContentRange searches and rewrites within a paragraph. StyleCollection matches
    /// style names case-insensitively. When an imported element names a style, StyleCollection
    /// copies that style and its chain of base styles into the document. Built-in styles from
    /// GetOrAdd get only a few sizes and spacings set in code, not GemBox.Document's full built-in
    /// definitions.
    /// </summary>
    public class CharacterFormat
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikethrough { get; set; }
        public UnderlineType UnderlineStyle { get; set; }
        public Color? FontColor { get; set; }
        public Color? HighlightColor { get; set; }
        public string FontName { get; set; }
        public double Size { get; set; }

        public CharacterFormat Clone() => (CharacterFormat)MemberwiseClone();
    }

    public class ParagraphFormat
    {
        public ParagraphStyle Style { get; set; }
        public HorizontalAlignment Alignment { get; set; }
        public double SpaceBefore { get; set; }
        public double SpaceAfter { get; set; }

        public ParagraphFormat Clone() => (ParagraphFormat)MemberwiseClone();
    }

    public class ListStyle
    {
        public ListStyle(ListTemplateType template) { Template = template; }
        internal ListTemplateType Template { get; }
    }

    public class ListFormat
    {
        public ListStyle Style { get; set; }
        public int ListLevelNumber { get; set; }

        public void ClearFormatting()
        {
            Style = null;
            ListLevelNumber = 0;
        }

        internal ListFormat Clone() => (ListFormat)MemberwiseClone();
    }

    public abstract class Style
    {
        protected Style(string name) { Name = name; }
        public string Name { get; set; }
        internal abstract Style Clone();
    }

    public class ParagraphStyle : Style
    {
        public ParagraphStyle(string name) : base(name) { }
        public ParagraphStyle BaseStyle { get; set; }
        public CharacterFormat CharacterFormat { get; set; } = new CharacterFormat();
        public ParagraphFormat ParagraphFormat { get; set; } = new ParagraphFormat();
        public ListFormat ListFormat { get; } = new ListFormat();

        internal override Style Clone()
        {
            var copy = new ParagraphStyle(Name) { BaseStyle = BaseStyle, CharacterFormat = CharacterFormat.Clone(), ParagraphFormat = ParagraphFormat.Clone() };
            copy.ListFormat.Style = ListFormat.Style;
            copy.ListFormat.ListLevelNumber = ListFormat.ListLevelNumber;
            return copy;
        }
    }

    public class StyleCollection : IEnumerable<Style>
    {
        private readonly DocumentModel document;
        private readonly List<Style> styles = new List<Style>();

        internal StyleCollection(DocumentModel document) { this.document = document; }

        internal static string NameOf(StyleTemplateType type) => type switch
        {
            StyleTemplateType.Normal => "Normal",
            StyleTemplateType.Title => "Title",
            _ => "Heading " + ((int)type - (int)StyleTemplateType.Heading1 + 1)
        };

        /// <summary>
        /// The style of that name, or null.
        /// </summary>
        public Style this[string name] => styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;

        public void Add(Style style)
        {
            if (Contains(style.Name)) throw new ArgumentException($"A style named '{style.Name}' already exists.");
            styles.Add(style);
        }

        public Style GetOrAdd(StyleTemplateType type)
        {
            var name = NameOf(type);
            var style = this[name];
            if (style != null) return style;
            var created = new ParagraphStyle(name);
            if (type != StyleTemplateType.Normal)
            {
                created.BaseStyle = (ParagraphStyle)GetOrAdd(StyleTemplateType.Normal);
                created.CharacterFormat.Bold = true;
                // Title gets 28 points. Any other non-Normal type gets 18 less 2 for each step of
                // its enum value past 1, but never below 11. Normal alone gets 11, with no
                // spacing.
                created.CharacterFormat.Size = type == StyleTemplateType.Title ? 28 : Math.Max(11, 18 - 2 * ((int)type - 1));
                created.ParagraphFormat.SpaceBefore = 12;
                created.ParagraphFormat.SpaceAfter = 6;
            }
            else
                created.CharacterFormat.Size = 11;
            styles.Add(created);
            return created;
        }

        // The style an imported element names, taken from this document or brought into it.
        internal void Adopt(Element element)
        {
            switch (element)
            {
                case Paragraph paragraph when paragraph.ParagraphFormat.Style != null:
                    paragraph.ParagraphFormat.Style = (ParagraphStyle)Adopt(paragraph.ParagraphFormat.Style);
                    break;
                case Table table when table.TableFormat.Style != null:
                    table.TableFormat.Style = (TableStyle)Adopt(table.TableFormat.Style);
                    break;
            }
        }

        private Style Adopt(Style style)
        {
            var own = this[style.Name];
            if (own != null) return own;
            var copy = style.Clone();
            if (copy is ParagraphStyle p && p.BaseStyle != null) p.BaseStyle = (ParagraphStyle)Adopt(p.BaseStyle);
            styles.Add(copy);
            return copy;
        }

        public IEnumerator<Style> GetEnumerator() => styles.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => styles.GetEnumerator();
    }

    public class Paragraph : Block
    {
        public Paragraph(DocumentModel document) : base(document)
        {
            Inlines = new ElementCollection<Inline>(this);
        }

        public Paragraph(DocumentModel document, string text) : this(document)
        {
            if (!string.IsNullOrEmpty(text)) Inlines.Add(new Run(document, text));
        }

        public override ElementType ElementType => ElementType.Paragraph;
        public ElementCollection<Inline> Inlines { get; }
        public ParagraphFormat ParagraphFormat { get; set; } = new ParagraphFormat();
        public CharacterFormat CharacterFormatForParagraphMark { get; set; } = new CharacterFormat();
        public ListFormat ListFormat { get; private set; } = new ListFormat();
        internal override IEnumerable<Element> Children => Inlines;

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new Paragraph(document)
            {
                ParagraphFormat = ParagraphFormat.Clone(),
                CharacterFormatForParagraphMark = CharacterFormatForParagraphMark.Clone(),
                ListFormat = ListFormat.Clone()
            };
            if (cloneChildren) foreach (var inline in Inlines) copy.Inlines.Add((Inline)inline.CloneTo(document, true));
            return copy;
        }
    }

    public class Run : Inline
    {
        public Run(DocumentModel document, string text) : base(document) { Value = text ?? ""; }

        public override ElementType ElementType => ElementType.Run;
        internal string Value { get; set; }
        public CharacterFormat CharacterFormat { get; set; } = new CharacterFormat();
        internal override string TextOf() => Value;

        internal override Element CloneTo(DocumentModel document, bool cloneChildren) =>
            new Run(document, Value) { CharacterFormat = CharacterFormat.Clone() };
    }

    public class SpecialCharacter : Inline
    {
        public SpecialCharacter(DocumentModel document, SpecialCharacterType type) : base(document) { CharacterType = type; }

        public override ElementType ElementType => ElementType.SpecialCharacter;
        internal SpecialCharacterType CharacterType { get; }
        internal override string TextOf() => CharacterType == SpecialCharacterType.LineBreak ? "\v" : "\f";

        internal override Element CloneTo(DocumentModel document, bool cloneChildren) => new SpecialCharacter(document, CharacterType);
    }

    /// <summary>
    /// A field keeps its code (type and instruction); its result is the text it shows.
    /// </summary>
    public class Field : Inline
    {
        public Field(DocumentModel document, FieldType type, string instructionText = null) : base(document)
        {
            FieldType = type;
            InstructionText = instructionText ?? "";
        }

        public override ElementType ElementType => ElementType.Field;
        public FieldType FieldType { get; }
        public string InstructionText { get; }
        internal string Result { get; set; } = "";
        internal override string TextOf() => Result;

        internal string Code => FieldCodes.NameOf(FieldType) + (InstructionText.Length > 0 ? " " + InstructionText : "");

        internal override Element CloneTo(DocumentModel document, bool cloneChildren) =>
            new Field(document, FieldType, InstructionText) { Result = Result };
    }

    internal static class FieldCodes
    {
        /// <summary>
        /// Only Page, NumPages and TOC have their own names here; every other field type is named
        /// DISPLAYBARCODE. Parse returns the first enum value whose name matches, and null when
        /// none does.
        /// </summary>
        public static string NameOf(FieldType type) => type switch
        {
            FieldType.Page => "PAGE",
            FieldType.NumPages => "NUMPAGES",
            FieldType.TOC => "TOC",
            _ => "DISPLAYBARCODE"
        };

        public static Field Parse(DocumentModel document, string code)
        {
            var trimmed = code.Trim();
            var name = trimmed.Split(' ')[0];
            var rest = trimmed.Substring(name.Length).Trim();
            foreach (FieldType type in Enum.GetValues(typeof(FieldType)))
                if (NameOf(type).Equals(name, StringComparison.OrdinalIgnoreCase))
                    return new Field(document, type, rest);
            return null;
        }
    }

    public class Hyperlink : Inline
    {
        public Hyperlink(DocumentModel document, string displayText, string address) : base(document)
        {
            DisplayText = displayText;
            Address = address;
        }

        public override ElementType ElementType => ElementType.Hyperlink;
        internal string DisplayText { get; set; }
        internal string Address { get; }
        internal override string TextOf() => DisplayText;

        internal override Element CloneTo(DocumentModel document, bool cloneChildren) => new Hyperlink(document, DisplayText, Address);
    }

    public class Picture : Inline
    {
        public Picture(DocumentModel document, string path) : this(document, File.ReadAllBytes(path)) { }

        internal Picture(DocumentModel document, byte[] data) : base(document)
        {
            Data = data;
            // Only PNG and JPEG headers are read, and anything else is sized 100 by 100 pixels.
            // Each pixel is taken as 0.75 points, so a 400-pixel-wide image is laid out 300 points
            // wide, whatever resolution the image records.
            var (width, height) = ImageInfo.PixelSize(data);
            Layout = new InlineLayout(new Size(width * 0.75, height * 0.75));
        }

        public override ElementType ElementType => ElementType.Picture;
        public InlineLayout Layout { get; set; }
        internal byte[] Data { get; }
        internal override string TextOf() => "";

        internal override Element CloneTo(DocumentModel document, bool cloneChildren) => new Picture(document, Data) { Layout = Layout };
    }

    internal static class ImageInfo
    {
        public static bool IsPng(byte[] data) => data.Length > 24 && data[0] == 0x89 && data[1] == (byte)'P';

        // Pixel size from a PNG or JPEG header; 100 x 100 when it cannot be read.
        public static (int, int) PixelSize(byte[] data)
        {
            if (IsPng(data))
                return (BigEndian(data, 16, 4), BigEndian(data, 20, 4));
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
            {
                if (data[i] != 0xFF) break;
                int marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xC3)
                    return (BigEndian(data, i + 7, 2), BigEndian(data, i + 5, 2));
                i += 2 + BigEndian(data, i + 2, 2);
            }
            return (100, 100);
        }

        private static int BigEndian(byte[] data, int at, int length)
        {
            int value = 0;
            for (int i = 0; i < length; i++) value = (value << 8) | data[at + i];
            return value;
        }
    }

    /// <summary>
    /// A table of contents: a TOC field followed by one entry per heading, filled by Update.
    /// </summary>
    public class TableOfEntries : Block
    {
        /// <summary>
        /// The field type argument is not kept; a clone is always built with FieldType.TOC.
        /// </summary>
        public TableOfEntries(DocumentModel document, FieldType type) : base(document)
        {
            Entries = new ElementCollection<Block>(this);
        }

        public override ElementType ElementType => ElementType.TableOfEntries;
        internal ElementCollection<Block> Entries { get; }
        internal override IEnumerable<Element> Children => Entries;
        internal override string Text => string.Join("\r\n", Entries.Select(e => e.Text));

        public void Update() => Pagination.UpdateTableOfEntries(this);

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new TableOfEntries(document, FieldType.TOC);
            if (cloneChildren) foreach (var entry in Entries) copy.Entries.Add((Block)entry.CloneTo(document, true));
            return copy;
        }
    }

    /// <summary>
    /// A stretch of an element's text: the whole element, or a match that Find gave.
    /// </summary>
    public class ContentRange
    {
        private readonly Element element;
        private readonly int start;
        private readonly int length;
        private readonly bool whole;

        internal ContentRange(Element element, int start = 0, int length = -1)
        {
            this.element = element;
            this.start = start;
            this.length = length < 0 ? element.Text.Length : length;
            whole = length < 0;
        }

        public ContentPosition Start => new ContentPosition(element);

        public override string ToString() => element.Text.Substring(start, Math.Min(length, element.Text.Length - start));

        public IEnumerable<ContentRange> Find(string text)
        {
            var paragraphs = element is Paragraph p ? new[] { p } : element.GetChildElements(true, ElementType.Paragraph).Cast<Paragraph>();
            foreach (var paragraph in paragraphs.ToList())
            {
                var content = paragraph.Text;
                for (var found = content.IndexOf(text, StringComparison.Ordinal); found >= 0 && text.Length > 0; found = content.IndexOf(text, found + text.Length, StringComparison.Ordinal))
                    yield return new ContentRange(paragraph, found, text.Length);
            }
        }

        /// <summary>
        /// Puts the text in place of the range; in a paragraph a match's runs keep their formatting
        /// and the other inlines stay, while the whole content is replaced by one run.
        /// </summary>
        public ContentRange LoadText(string text)
        {
            if (element is Paragraph paragraph && !whole)
            {
                Replace(paragraph, start, length, text);
                return new ContentRange(paragraph, start, text.Length);
            }
            switch (element)
            {
                case Paragraph whole:
                    whole.Inlines.Clear();
                    if (text.Length > 0) whole.Inlines.Add(new Run(whole.Document, text));
                    break;
                // Only a paragraph takes text here; GemBox.Document also loads text into ranges of
                // other elements.
                default:
                    throw new NotSupportedException("Text can be loaded into paragraphs.");
            }
            return new ContentRange(element);
        }

        private static void Replace(Paragraph paragraph, int start, int length, string text)
        {
            int position = 0;
            bool inserted = false;
            foreach (var inline in paragraph.Inlines.ToList())
            {
                var own = inline.TextOf();
                int from = Math.Max(start, position), to = Math.Min(start + length, position + own.Length);
                if (inline is Run run && (to > from || (!inserted && start >= position && start <= position + own.Length)))
                {
                    var cut = Math.Max(0, to - from);
                    run.Value = run.Value.Substring(0, from - position) + (inserted ? "" : text) + run.Value.Substring(from - position + cut);
                    inserted = true;
                }
                position += own.Length;
            }
        }
    }

    public class ContentPosition
    {
        private readonly Element element;

        internal ContentPosition(Element element) { this.element = element; }

        /// <summary>
        /// Puts the text in before the element's content, formatted as the first run.
        /// </summary>
        public ContentRange LoadText(string text)
        {
            // Only a paragraph can take text at its start here. The new run copies the format of
            // the first inline only when that inline is a run.
            if (element is not Paragraph paragraph) throw new NotSupportedException("Text can be put at the start of a paragraph.");
            var run = new Run(paragraph.Document, text);
            if (paragraph.Inlines.FirstOrDefault() is Run first) run.CharacterFormat = first.CharacterFormat.Clone();
            paragraph.Inlines.Insert(0, run);
            return new ContentRange(paragraph, 0, text.Length);
        }
    }
}
