// Stand-in for GemBox.Document (see Core.cs): load and save options, and pagination. Only .docx
// is read and written so far; the other formats refuse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GemBox.Document
{
    public enum HtmlType { Html, Xhtml }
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
        internal override DocumentModel Load(Stream stream) => throw new NotSupportedException("Plain text is not read yet.");
    }

    public class PdfLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => throw new NotSupportedException("PDF is not read yet.");
    }

    public class RtfLoadOptions : LoadOptions
    {
        internal override DocumentModel Load(Stream stream) => throw new NotSupportedException("RTF is not read yet.");
    }

    public class HtmlLoadOptions : LoadOptions
    {
        public HtmlType HtmlType { get; set; }
        public bool InheritParagraphFormat { get; set; }
        public bool InheritCharacterFormat { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        internal override DocumentModel Load(Stream stream) => throw new NotSupportedException("HTML is not read yet.");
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
        internal override void Save(DocumentModel document, Stream stream) => throw new NotSupportedException("Plain text is not written yet.");
    }

    public class HtmlSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => throw new NotSupportedException("HTML is not written yet.");
    }

    public class RtfSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => throw new NotSupportedException("RTF is not written yet.");
    }

    public class PdfSaveOptions : SaveOptions
    {
        internal override void Save(DocumentModel document, Stream stream) => throw new NotSupportedException("PDF is not written yet.");
    }

    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(ImageSaveFormat format) { }
        public int PageNumber { get; set; }
        internal override void Save(DocumentModel document, Stream stream) => throw new NotSupportedException("Page images are not drawn yet.");
    }

    public class PaginatorOptions
    {
        public bool UpdateFields { get; set; }
    }

    public class DocumentPaginator
    {
        internal DocumentPaginator(DocumentModel document, PaginatorOptions options) => throw new NotSupportedException("Pagination is not done yet.");
        public IList<RenderedDocumentPage> Pages { get; }
    }

    public class RenderedDocumentPage
    {
        public object GetElementLayout(Element element) => null;
    }

    internal static class Pagination
    {
        public static void UpdateTableOfEntries(TableOfEntries toc) => throw new NotSupportedException("Pagination is not done yet.");
    }
}
