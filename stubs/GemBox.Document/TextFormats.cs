// Stand-in for GemBox.Document (see Core.cs): plain text, RTF, PDF and page images. RTF is
// written plainly (text, paragraphs, bold, italic, underline, tables) and read through RtfPipe
// to HTML; PDF is written through PdfPig's document builder, one PDF page per page of the plain
// pagination, and read back through PdfPig a paragraph per line; a page image is a renderer's
// work, so it is a blank placeholder of the page's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using GemBox.Document.Tables;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace GemBox.Document
{
    /// <summary>
    /// Plain text, RTF, PDF and PNG output each walk a DocumentModel's sections and blocks, and the
    /// readers build a one-section document. Plain text and the RTF fallback share Lines, which
    /// flattens a table to tab-joined cells per row and a table of entries to its entries. The
    /// static constructor registers code-page encodings before any conversion runs.
    /// </summary>
    internal static class TextFormats
    {
        static TextFormats()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        private static IEnumerable<string> Lines(IEnumerable<Block> blocks) => blocks.SelectMany(block => block switch
        {
            Table table => table.Rows.Select(r => string.Join("\t", r.Cells.Select(c => c.Content.ToString()))),
            TableOfEntries toc => Lines(toc.Entries),
            _ => new[] { block.Content.ToString() }
        });

        public static void WriteText(DocumentModel document, Stream stream)
        {
            using var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true);
            foreach (var line in document.Sections.SelectMany(s => Lines(s.Blocks))) writer.WriteLine(line);
        }

        public static DocumentModel ReadText(Stream stream)
        {
            var document = new DocumentModel();
            var section = new Section(document);
            document.Sections.Add(section);
            using var reader = new StreamReader(stream, Encoding.UTF8);
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                // A form feed is the page break that WriteText wrote.
                var paragraph = new Paragraph(document);
                var parts = line.Split('\f');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) paragraph.Inlines.Add(new SpecialCharacter(document, SpecialCharacterType.PageBreak));
                    if (parts[i].Length > 0) paragraph.Inlines.Add(new Run(document, parts[i]));
                }
                section.Blocks.Add(paragraph);
            }
            return document;
        }

        private static string RtfText(string text)
        {
            var rtf = new StringBuilder();
            foreach (var ch in text.Replace("\r\n", "\n").Replace('\r', '\n'))
            {
                if (ch is '\\' or '{' or '}') rtf.Append('\\').Append(ch);
                else if (ch == '\t') rtf.Append("\\tab ");
                else if (ch is '\n' or '\v') rtf.Append("\\line ");
                else if (ch > 127) rtf.Append("\\u").Append((short)ch).Append('?');
                else if (ch >= 32) rtf.Append(ch);
            }
            return rtf.ToString();
        }

        private static void WriteRtfParagraph(StringBuilder rtf, Paragraph paragraph, bool inTable)
        {
            var name = paragraph.ParagraphFormat.Style?.Name ?? "";
            bool heading = name.StartsWith("Heading ", StringComparison.OrdinalIgnoreCase);
            rtf.Append(inTable ? "\\pard\\intbl " : "\\pard ").Append(heading ? "\\b\\fs32 " : "");
            foreach (var inline in paragraph.Inlines)
            {
                var text = RtfText(inline.TextOf());
                if (inline is Run run)
                {
                    var format = run.CharacterFormat;
                    // The space ends the control words; with none, it would be text.
                    var words = (format.Bold ? "\\b" : "") + (format.Italic ? "\\i" : "") + (format.UnderlineStyle == UnderlineType.Single ? "\\ul" : "");
                    rtf.Append('{').Append(words).Append(words.Length > 0 ? " " : "").Append(text).Append('}');
                }
                else if (inline is SpecialCharacter { CharacterType: SpecialCharacterType.PageBreak }) rtf.Append("\\page ");
                else rtf.Append(text);
            }
            rtf.Append(heading ? "\\b0\\fs24" : "").Append(inTable ? "\\cell\n" : "\\par\n");
        }

        public static void WriteRtf(DocumentModel document, Stream stream)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Calibri;}}\\fs24\n");
            foreach (var block in document.Sections.SelectMany(s => s.Blocks))
            {
                if (block is Paragraph paragraph) WriteRtfParagraph(rtf, paragraph, false);
                else if (block is Table table)
                    foreach (var row in table.Rows)
                    {
                        rtf.Append("\\trowd");
                        // Every cell gets a fixed width of 2000 twips per column, and only a
                        // cell's first paragraph is written. GemBox.Document writes the table's
                        // own widths and all cell content.
                        for (int i = 1; i <= row.Cells.Count; i++) rtf.Append("\\cellx").Append(i * 2000);
                        rtf.Append('\n');
                        foreach (var cell in row.Cells)
                            WriteRtfParagraph(rtf, cell.Blocks.OfType<Paragraph>().FirstOrDefault() ?? new Paragraph(document), true);
                        rtf.Append("\\row\n");
                    }
                else foreach (var line in Lines(new[] { block })) rtf.Append("\\pard ").Append(RtfText(line)).Append("\\par\n");
            }
            var bytes = Encoding.ASCII.GetBytes(rtf.Append('}').ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public static DocumentModel ReadRtf(Stream stream)
        {
            var rtf = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            return HtmlFormat.Read(RtfPipe.Rtf.ToHtml(rtf));
        }

        private const string TrueTypeFont = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        public static void WritePdf(DocumentModel document, Stream stream)
        {
            var builder = new PdfDocumentBuilder();
            bool unicode = File.Exists(TrueTypeFont);
            var font = unicode ? builder.AddTrueTypeFont(File.ReadAllBytes(TrueTypeFont)) : builder.AddStandard14Font(Standard14Font.Helvetica);
            var pages = Pagination.Paginate(document);
            foreach (var page in pages)
            {
                var setup = page.Section.PageSetup;
                var pdfPage = builder.AddPage(setup.PageWidth, setup.PageHeight);
                double y = setup.PageHeight - setup.PageMargins.Top;
                var blocks = page.Section.HeadersFooters.Where(h => h.HeaderFooterType == HeaderFooterType.HeaderDefault).SelectMany(h => h.Blocks)
                    .Concat(page.Section.Blocks.Where(b => page.Elements.Contains(b) || b.GetChildElements(true).Any(page.Elements.Contains)))
                    .Concat(page.Section.HeadersFooters.Where(h => h.HeaderFooterType == HeaderFooterType.FooterDefault).SelectMany(h => h.Blocks));
                foreach (var line in PageLines(blocks, page, pages.Count).SelectMany(l => l.Split(new[] { "\r\n", "\n", "\r", "\v" }, StringSplitOptions.None)))
                {
                    // Each line steps down 14 points and is drawn as 11-point text at the left
                    // margin. Long lines are not wrapped, and lines below the bottom margin are
                    // still drawn.
                    y -= 14;
                    // A line break has started a new line; no other control character is drawn.
                    var text = new string(line.Where(c => !char.IsControl(c)).Select(c => unicode || c < 256 ? c : '?').ToArray());
                    if (text.Trim().Length > 0) pdfPage.AddText(text, 11, new PdfPoint(setup.PageMargins.Left, y), font);
                }
            }
            var bytes = builder.Build();
            stream.Write(bytes, 0, bytes.Length);
        }

        // The page's lines, with PAGE and NUMPAGES showing this page and the page count; the text
        // of a paragraph that a page break splits goes to the page it is on.
        private static IEnumerable<string> PageLines(IEnumerable<Block> blocks, RenderedDocumentPage page, int count)
        {
            foreach (var block in blocks)
            {
                if (block is not Paragraph paragraph)
                {
                    foreach (var line in Lines(new[] { block })) yield return line.Replace('\t', ' ');
                    continue;
                }
                var text = new StringBuilder();
                foreach (var inline in paragraph.Inlines)
                {
                    bool header = !page.Elements.Contains(paragraph);
                    if (!header && !page.Elements.Contains(inline)) continue;
                    text.Append(inline switch
                    {
                        Field { FieldType: FieldType.Page } => page.Number.ToString(),
                        Field { FieldType: FieldType.NumPages } => count.ToString(),
                        SpecialCharacter { CharacterType: SpecialCharacterType.LineBreak } => "\n",
                        SpecialCharacter => " ",
                        _ => inline.TextOf().Replace('\t', ' ')
                    });
                }
                yield return text.ToString();
            }
        }

        public static DocumentModel ReadPdf(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            using var pdf = PdfDocument.Open(copy.ToArray());
            var document = new DocumentModel();
            var section = new Section(document);
            document.Sections.Add(section);
            foreach (var page in pdf.GetPages())
            {
                if (page.Number > 1)
                {
                    var pageBreak = new Paragraph(document);
                    pageBreak.Inlines.Add(new SpecialCharacter(document, SpecialCharacterType.PageBreak));
                    section.Blocks.Add(pageBreak);
                }
                foreach (var line in page.GetWords().GroupBy(w => Math.Round(w.BoundingBox.Bottom)).OrderByDescending(g => g.Key))
                    section.Blocks.Add(new Paragraph(document, string.Join(" ", line.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text))));
            }
            return document;
        }

        public static void WritePageImage(DocumentModel document, int pageNumber, Stream stream)
        {
            var pages = Pagination.Paginate(document);
            if (pageNumber < 1 || pageNumber > pages.Count) throw new ArgumentOutOfRangeException(nameof(pageNumber));
            var setup = pages[pageNumber - 1].Section.PageSetup;
            // Points are turned into pixels at 0.75 points per pixel, so a 612-point-wide page
            // gives an 816-pixel-wide image.
            int width = (int)Math.Round(setup.PageWidth / 0.75), height = (int)Math.Round(setup.PageHeight / 0.75);
            using var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                var row = Enumerable.Repeat((byte)0xFF, 1 + width * 3).ToArray();
                row[0] = 0;
                for (int y = 0; y < height; y++) zlib.Write(row, 0, row.Length);
            }
            stream.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(stream, "IHDR", header);
            Chunk(stream, "IDAT", pixels.ToArray());
            Chunk(stream, "IEND", Array.Empty<byte>());
        }

        private static void BigEndian(byte[] target, int at, int value)
        {
            for (int i = 0; i < 4; i++) target[at + i] = (byte)(value >> (24 - 8 * i));
        }

        private static void Chunk(Stream stream, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            stream.Write(head);
            stream.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            stream.Write(tail);
        }
    }
}
