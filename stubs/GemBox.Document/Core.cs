// Stand-in for GemBox.Document, a commercial Word library that the NuGet mirror does not serve.
// It is a plain in-memory element tree with only the types and members that csExportDocx calls:
// the document, sections with page setup, blocks (paragraphs, tables), inlines (runs, fields,
// hyperlinks, pictures, special characters), headers and footers, styles and content ranges.
// .docx files are written and read through DocumentFormat.OpenXml (DocxFormat.cs); the other
// formats are in Formats.cs. Like the real library it works only once a licence key is set, and
// the only key it can check here is the published free key, whose free mode saves and loads
// documents of at most 20 paragraphs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace GemBox.Document
{
    public static class ComponentInfo
    {
        private const string FreeKey = "FREE-LIMITED-KEY";
        private const int FreeParagraphLimit = 20;
        private static string licenseKey;

        /// <summary>
        /// Takes the published free key; no paid key can be checked here, so any other key is
        /// refused and the library stays as it was.
        /// </summary>
        public static void SetLicense(string key)
        {
            if (key != FreeKey) throw new ArgumentException("The licence key is not valid.", nameof(key));
            licenseKey = key;
        }

        internal static void CheckLicense()
        {
            if (licenseKey == null)
                throw new InvalidOperationException("No licence key is set: call ComponentInfo.SetLicense first.");
        }

        // Free mode saves and loads documents of at most 20 paragraphs, counted in the whole
        // document: body, tables, headers and footers.
        internal static void CheckFreeLimit(DocumentModel document)
        {
            if (document.GetChildElements(true, ElementType.Paragraph).Count() > FreeParagraphLimit)
                throw new InvalidOperationException($"Free mode handles documents of at most {FreeParagraphLimit} paragraphs.");
        }
    }

    public enum ElementType { DocumentModel, Section, HeaderFooter, Paragraph, Table, TableRow, TableCell, TableOfEntries, Run, Field, Hyperlink, SpecialCharacter, Picture }
    public enum HorizontalAlignment { Left, Center, Right, Justify }
    public enum Orientation { Portrait, Landscape }
    public enum PaperType { Letter = 1, Legal = 5, A3 = 8, A4 = 9, A5 = 11 }
    public enum UnderlineType { None, Single }
    public enum FieldType { Page, NumPages, TOC, Barcode }
    public enum SpecialCharacterType { LineBreak, PageBreak }
    /// <summary>
    /// Only the default header and footer exist here; GemBox.Document also has first-page and
    /// even-page headers and footers.
    /// </summary>
    public enum HeaderFooterType { HeaderDefault, FooterDefault }
    public enum ListTemplateType { BulletDefault, NumberDefault }
    public enum StyleTemplateType { Normal, Heading1, Heading2, Heading3, Heading4, Heading5, Heading6, Heading7, Heading8, Heading9, Title }
    /// <summary>
    /// Only points and millimetres exist here, while GemBox.Document's LengthUnit also has units
    /// such as inches and centimetres.
    /// </summary>
    public enum LengthUnit { Point, Millimeter }

    public static class LengthUnitConverter
    {
        private static double PointsPer(LengthUnit unit) => unit == LengthUnit.Millimeter ? 72 / 25.4 : 1;

        public static double Convert(double value, LengthUnit from, LengthUnit to) => value * PointsPer(from) / PointsPer(to);
    }

    public struct Color : IEquatable<Color>
    {
        public Color(byte red, byte green, byte blue) { R = red; G = green; B = blue; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        internal string Hex => $"{R:X2}{G:X2}{B:X2}";
        internal static Color FromHex(string hex) => new Color(System.Convert.ToByte(hex.Substring(0, 2), 16), System.Convert.ToByte(hex.Substring(2, 2), 16), System.Convert.ToByte(hex.Substring(4, 2), 16));
        public bool Equals(Color other) => R == other.R && G == other.G && B == other.B;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => (R << 16) | (G << 8) | B;
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; }
        public double Height { get; }
    }

    /// <summary>
    /// Elements of one kind kept in order; each knows its parent and the collection it is in.
    /// </summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        private readonly Element owner;

        internal ElementCollection(Element owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            Attach(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            Detach(this[index]);
            Attach(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) Detach(item);
            base.ClearItems();
        }

        private void Attach(T item)
        {
            item.ParentCollection?.Remove(item);
            item.Parent = owner;
            item.ParentCollection = this;
        }

        private static void Detach(T item)
        {
            item.Parent = null;
            item.ParentCollection = null;
        }
    }

    public abstract class Element
    {
        protected Element(DocumentModel document) { Document = document; }

        public DocumentModel Document { get; internal set; }
        public Element Parent { get; internal set; }
        public IList ParentCollection { get; internal set; }
        public abstract ElementType ElementType { get; }
        public ContentRange Content => new ContentRange(this);

        internal virtual IEnumerable<Element> Children => Enumerable.Empty<Element>();
        internal virtual string Text => string.Concat(Children.Select(c => c.Text));

        public IEnumerable<Element> GetChildElements(bool recursive, params ElementType[] filter)
        {
            foreach (var child in Children)
            {
                if (filter.Length == 0 || filter.Contains(child.ElementType)) yield return child;
                if (recursive)
                    foreach (var inner in child.GetChildElements(true, filter)) yield return inner;
            }
        }

        public Element Clone(bool cloneChildren) => CloneTo(Document, cloneChildren);

        internal abstract Element CloneTo(DocumentModel document, bool cloneChildren);
    }

    public abstract class Block : Element
    {
        protected Block(DocumentModel document) : base(document) { }
    }

    public abstract class Inline : Element
    {
        protected Inline(DocumentModel document) : base(document) { }
        internal abstract string TextOf();
        internal override string Text => TextOf();
        public new Inline Clone(bool cloneChildren) => (Inline)base.Clone(cloneChildren);
    }

    public class DocumentSettings
    {
        public bool UpdateStylesOnOpen { get; set; }

        /// <summary>
        /// A copy of these settings for the given document.
        /// </summary>
        public DocumentSettings Clone(DocumentModel document) => new DocumentSettings { UpdateStylesOnOpen = UpdateStylesOnOpen };
    }

    public class HyphenationOptions
    {
        public bool AutoHyphenation { get; set; }
        public int ConsecutiveHyphensLimit { get; set; }
        public bool HyphenateCaps { get; set; } = true;
    }

    public class DocumentModel : Element
    {
        public DocumentModel() : base(null)
        {
            ComponentInfo.CheckLicense();
            Document = this;
            Sections = new ElementCollection<Section>(this);
            Styles = new StyleCollection(this);
        }

        public override ElementType ElementType => ElementType.DocumentModel;
        public ElementCollection<Section> Sections { get; }
        public StyleCollection Styles { get; }
        public DocumentSettings Settings { get; } = new DocumentSettings();
        public HyphenationOptions HyphenationOptions { get; } = new HyphenationOptions();
        internal override IEnumerable<Element> Children => Sections;
        internal override string Text => string.Concat(Sections.Select(s => s.Text));

        public static DocumentModel Load(string path) => Load(path, LoadOptions.ForFile(path));

        public static DocumentModel Load(string path, LoadOptions options)
        {
            using var stream = File.OpenRead(path);
            return Load(stream, options);
        }

        public static DocumentModel Load(Stream stream, LoadOptions options)
        {
            ComponentInfo.CheckLicense();
            var document = options.Load(stream);
            ComponentInfo.CheckFreeLimit(document);
            return document;
        }

        public void Save(string path) => Save(path, SaveOptions.ForFile(path));

        public void Save(string path, SaveOptions options)
        {
            ComponentInfo.CheckFreeLimit(this);
            using var stream = File.Create(path);
            options.Save(this, stream);
        }

        public void Save(Stream stream, SaveOptions options)
        {
            ComponentInfo.CheckFreeLimit(this);
            options.Save(this, stream);
        }

        /// <summary>
        /// A copy of the element for this document, its styles brought along by name.
        /// </summary>
        public T Import<T>(T element, bool recursive, bool keepSourceFormatting = true) where T : Element
        {
            // keepSourceFormatting is ignored here, and styles always come along by name;
            // GemBox.Document uses it to choose between keeping the source formatting and using
            // the destination document's styles.
            var copy = (T)element.CloneTo(this, recursive);
            if (element.Document != this)
                foreach (var formatted in new Element[] { copy }.Concat(copy.GetChildElements(true)))
                    Styles.Adopt(formatted);
            return copy;
        }

        public new DocumentModel Clone(bool cloneChildren) => (DocumentModel)CloneTo(null, cloneChildren);

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new DocumentModel();
            foreach (var style in Styles) copy.Styles.Add(style.Clone());
            copy.Settings.UpdateStylesOnOpen = Settings.UpdateStylesOnOpen;
            copy.HyphenationOptions.AutoHyphenation = HyphenationOptions.AutoHyphenation;
            copy.HyphenationOptions.ConsecutiveHyphensLimit = HyphenationOptions.ConsecutiveHyphensLimit;
            copy.HyphenationOptions.HyphenateCaps = HyphenationOptions.HyphenateCaps;
            if (cloneChildren)
                foreach (var section in Sections) copy.Sections.Add(copy.Import(section, true));
            return copy;
        }

        public DocumentPaginator GetPaginator(PaginatorOptions options) => new DocumentPaginator(this, options);
    }

    public class PageMargins
    {
        /// <summary>
        /// These four margins are all this stub keeps; GemBox.Document's PageMargins also has
        /// Header, Footer and Gutter.
        /// </summary>
        public double Top { get; set; } = 72;
        public double Bottom { get; set; } = 72;
        public double Left { get; set; } = 72;
        public double Right { get; set; } = 72;
    }

    public class TextColumnCollection
    {
        public TextColumnCollection(int count) { Count = count; }
        public int Count { get; }
    }

    public class PageSetup
    {
        private PaperType paperType = PaperType.A4;
        private Orientation orientation;

        public double PageWidth { get; set; } = 595.3;
        public double PageHeight { get; set; } = 841.9;
        public PageMargins PageMargins { get; } = new PageMargins();
        public TextColumnCollection TextColumns { get; set; } = new TextColumnCollection(1);

        public PaperType PaperType
        {
            get => paperType;
            set
            {
                paperType = value;
                var (w, h) = value switch
                {
                    PaperType.Letter => (612.0, 792.0),
                    PaperType.Legal => (612.0, 1008.0),
                    PaperType.A3 => (841.9, 1190.6),
                    PaperType.A5 => (419.5, 595.3),
                    _ => (595.3, 841.9)
                };
                (PageWidth, PageHeight) = orientation == Orientation.Landscape ? (h, w) : (w, h);
            }
        }

        public Orientation Orientation
        {
            get => orientation;
            set
            {
                if (value != orientation && (value == Orientation.Landscape) != (PageWidth > PageHeight))
                    (PageWidth, PageHeight) = (PageHeight, PageWidth);
                orientation = value;
            }
        }

        internal void CopyTo(PageSetup target)
        {
            target.paperType = paperType;
            target.orientation = orientation;
            target.PageWidth = PageWidth;
            target.PageHeight = PageHeight;
            target.TextColumns = new TextColumnCollection(TextColumns.Count);
            target.PageMargins.Top = PageMargins.Top;
            target.PageMargins.Bottom = PageMargins.Bottom;
            target.PageMargins.Left = PageMargins.Left;
            target.PageMargins.Right = PageMargins.Right;
        }
    }

    public class Section : Element
    {
        public Section(DocumentModel document) : base(document)
        {
            Blocks = new ElementCollection<Block>(this);
            HeadersFooters = new ElementCollection<HeaderFooter>(this);
        }

        public override ElementType ElementType => ElementType.Section;
        public ElementCollection<Block> Blocks { get; }
        public ElementCollection<HeaderFooter> HeadersFooters { get; }
        public PageSetup PageSetup { get; } = new PageSetup();
        internal override IEnumerable<Element> Children => HeadersFooters.Cast<Element>().Concat(Blocks);
        internal override string Text => string.Concat(Blocks.Select(b => b.Text + "\r\n"));

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new Section(document);
            PageSetup.CopyTo(copy.PageSetup);
            if (cloneChildren)
            {
                foreach (var hf in HeadersFooters) copy.HeadersFooters.Add((HeaderFooter)hf.CloneTo(document, true));
                foreach (var block in Blocks) copy.Blocks.Add((Block)block.CloneTo(document, true));
            }
            return copy;
        }
    }

    public class HeaderFooter : Element
    {
        public HeaderFooter(DocumentModel document, HeaderFooterType type) : base(document)
        {
            HeaderFooterType = type;
            Blocks = new ElementCollection<Block>(this);
        }

        public override ElementType ElementType => ElementType.HeaderFooter;
        public HeaderFooterType HeaderFooterType { get; }
        public ElementCollection<Block> Blocks { get; }
        internal override IEnumerable<Element> Children => Blocks;
        internal override string Text => string.Concat(Blocks.Select(b => b.Text + "\r\n"));

        internal override Element CloneTo(DocumentModel document, bool cloneChildren)
        {
            var copy = new HeaderFooter(document, HeaderFooterType);
            if (cloneChildren) foreach (var block in Blocks) copy.Blocks.Add((Block)block.CloneTo(document, true));
            return copy;
        }
    }
}
