// Stand-in for GemBox.Document (see Core.cs): load and save options, and pagination. Only .docx
// is read and written so far; the other formats refuse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GemBox.Document
{
    /// <summary>
    /// LoadOptions.ForFile and SaveOptions.ForFile pick an options object from the lowercased file
    /// extension and throw NotSupportedException for any other extension; each options class then
    /// hands the stream straight to one static reader or writer. DocumentPaginator gets its pages
    /// from Pagination.Paginate, which opens one page per section and another after each page-break
    /// character found among a block's descendants, so a section with one page break gives pages 1
    /// and 2 and the next section starts page 3. When UpdateFields is set, the paginator then
    /// rewrites PAGE and NUMPAGES results. UpdateTableOfEntries paginates again and rebuilds the
    /// entries from paragraphs styled "Heading N".
    /// </summary>
    public enum HtmlType { Html }
    public enum ImageSaveFormat { Png }

    public abstract class LoadOptions
    {
        internal static LoadOptions ForFile(string path) => Path.GetExtension(path).ToLowerInvariant() switch
        {
            ".docx" => new DocxLoadOptions(),
            ".txt" => new TxtLoadOptions(),
            ".htm" or ".html" => new HtmlLoadOptions(),
            ".rtf" => new RtfLoadOptions(),
            ".pdf" => new PdfLoadOptions(),
            _ => throw new NotSupportedException("Unknown file format: " + path)
        };

        internal abstract DocumentModel Load(Stream stream);
    }

    public class DocxLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => DocxFormat.Read(stream);
    }

    public class TxtLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => TextFormats.ReadText(stream);
    }

    public class PdfLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => TextFormats.ReadPdf(stream);
    }

    public class RtfLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => TextFormats.ReadRtf(stream);
    }

    public class HtmlLoadOptions : LoadOptions
    {
        public HtmlType HtmlType { get; set; }
        public bool InheritParagraphFormat { get; set; }
        public bool InheritCharacterFormat { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        internal override DocumentModel Load(Stream stream) => HtmlFormat.Read(new StreamReader(stream, Encoding).ReadToEnd());
    }

    public abstract class SaveOptions
    {
        public static SaveOptions RtfDefault => new RtfSaveOptions();
        public static SaveOptions HtmlDefault => new HtmlSaveOptions();

        internal static SaveOptions ForFile(string path) => Path.GetExtension(path).ToLowerInvariant() switch
        {
            ".docx" => new DocxSaveOptions(),
            ".txt" => new TxtSaveOptions(),
            ".htm" or ".html" => new HtmlSaveOptions(),
            ".rtf" => new RtfSaveOptions(),
            ".pdf" => new PdfSaveOptions(),
            ".png" => new ImageSaveOptions(ImageSaveFormat.Png),
            _ => throw new NotSupportedException("Unknown file format: " + path)
        };

        internal abstract void Save(DocumentModel document, Stream stream);
    }

    public class DocxSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => DocxFormat.Write(document, stream);
    }

    public class TxtSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => TextFormats.WriteText(document, stream);
    }

    public class HtmlSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => HtmlFormat.Write(document, stream);
    }

    public class RtfSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => TextFormats.WriteRtf(document, stream);
    }

    public class PdfSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => TextFormats.WritePdf(document, stream);
    }

    public class ImageSaveOptions : SaveOptions
    {
        /// <summary>
        /// The format argument is dropped here, so output depends only on WritePageImage, whereas
        /// in GemBox.Document the chosen format decides the image type written.
        /// </summary>
        public ImageSaveOptions(ImageSaveFormat format) { }
        public int PageNumber { get; set; } = 1;
        internal override void Save(DocumentModel document, Stream stream) => TextFormats.WritePageImage(document, PageNumber, stream);
    }

    public class PaginatorOptions
    {
        public bool UpdateFields { get; set; }
    }

    /// <summary>
    /// The stand-in's pagination is plain, with no line layout: a page ends at a page break and
    /// at the start of a new section.
    /// </summary>
    public class DocumentPaginator
    {
        internal DocumentPaginator(DocumentModel document, PaginatorOptions options)
        {
            Pages = Pagination.Paginate(document);
            if (options.UpdateFields) Pagination.UpdateFields(document, Pages);
        }

        public IList<RenderedDocumentPage> Pages { get; }
    }

    public class ElementLayout
    {
        internal ElementLayout(int pageNumber) { PageNumber = pageNumber; }
        internal int PageNumber { get; }
    }

    public class RenderedDocumentPage
    {
        internal RenderedDocumentPage(Section section, int number) { Section = section; Number = number; }
        internal Section Section { get; }
        internal int Number { get; }
        internal List<Element> Elements { get; } = new List<Element>();

        /// <summary>
        /// The element's layout on this page, or null when the element is not on it.
        /// </summary>
        public ElementLayout GetElementLayout(Element element) => Elements.Contains(element) ? new ElementLayout(Number) : null;
    }

    internal static class Pagination
    {
        public static List<RenderedDocumentPage> Paginate(DocumentModel document)
        {
            var pages = new List<RenderedDocumentPage>();
            foreach (var section in document.Sections)
            {
                var page = new RenderedDocumentPage(section, pages.Count + 1);
                pages.Add(page);
                foreach (var block in section.Blocks)
                {
                    page.Elements.Add(block);
                    foreach (var element in block.GetChildElements(true))
                    {
                        page.Elements.Add(element);
                        if (element is SpecialCharacter { CharacterType: SpecialCharacterType.PageBreak })
                            pages.Add(page = new RenderedDocumentPage(section, pages.Count + 1));
                    }
                }
            }
            return pages;
        }

        // PAGE takes the number of the page it is on (a header's or footer's: the first page of
        // its section), NUMPAGES the page count.
        public static void UpdateFields(DocumentModel document, IList<RenderedDocumentPage> pages)
        {
            foreach (var field in document.GetChildElements(true, ElementType.Field).Cast<Field>())
            {
                var page = pages.FirstOrDefault(p => p.Elements.Contains(field))
                           ?? pages.FirstOrDefault(p => p.Section.HeadersFooters.Any(h => h.GetChildElements(true).Contains(field)));
                if (field.FieldType == FieldType.Page) field.Result = (page?.Number ?? 1).ToString();
                else if (field.FieldType == FieldType.NumPages) field.Result = pages.Count.ToString();
            }
        }

        public static void UpdateTableOfEntries(TableOfEntries toc)
        {
            var document = toc.Document;
            var pages = Paginate(document);
            toc.Entries.Clear();
            foreach (var heading in document.GetChildElements(true, ElementType.Paragraph).Cast<Paragraph>().ToList())
            {
                var name = heading.ParagraphFormat.Style?.Name ?? "";
                if (!name.StartsWith("Heading ", StringComparison.OrdinalIgnoreCase) || !int.TryParse(name.Substring(8), out var level)) continue;
                var styleName = "TOC " + level;
                if (!document.Styles.Contains(styleName)) document.Styles.Add(new ParagraphStyle(styleName) { BaseStyle = (ParagraphStyle)document.Styles.GetOrAdd(StyleTemplateType.Normal) });
                var page = pages.FirstOrDefault(p => p.Elements.Contains(heading))?.Number ?? 1;
                var entry = new Paragraph(document, heading.Content.ToString() + "\t" + page);
                entry.ParagraphFormat.Style = (ParagraphStyle)document.Styles[styleName];
                toc.Entries.Add(entry);
            }
        }
    }
}
