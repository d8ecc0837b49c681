// Stand-in for GemBox.Document (see Core.cs): HTML. Saving writes the tree as plain HTML; loading
// parses with HtmlAgilityPack into paragraphs, headings, runs with bold, italic and underline,
// lists, tables, hyperlinks, line breaks and page breaks.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GemBox.Document.Tables;
using HtmlAgilityPack;

namespace GemBox.Document
{
    /// <summary>
    /// Write builds one UTF-8 HTML string: for each section, the default header inside a header
    /// tag, then the body blocks, then the default footer inside a footer tag. Consecutive list
    /// paragraphs are grouped into one ol for the NumberDefault template or one ul otherwise, and a
    /// table of entries is written as its entry paragraphs. Runs become an optional styled span
    /// around b, i, u and s tags closed in reverse order, and pictures are embedded as base64 data
    /// URIs with sizes divided by 0.75, so 72 becomes 96. Read puts everything into a single
    /// section: ReadBlocks walks block elements, gathers loose inline content into one paragraph
    /// until the next block, and recurses into other containers and, one list level deeper, into
    /// nested lists. ReadInlines clones the character format at each element, so nested b and i
    /// both apply, and it collapses whitespace to one space, trimming it at a paragraph's start.
    /// </summary>
    internal static class HtmlFormat
    {
        public static void Write(DocumentModel document, Stream stream)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"></head>\n<body>\n");
            foreach (var section in document.Sections)
            {
                foreach (var header in section.HeadersFooters.Where(h => h.HeaderFooterType == HeaderFooterType.HeaderDefault))
                    WriteBlocks(html.Append("<header>\n"), header.Blocks).Append("</header>\n");
                WriteBlocks(html, section.Blocks);
                foreach (var footer in section.HeadersFooters.Where(h => h.HeaderFooterType == HeaderFooterType.FooterDefault))
                    WriteBlocks(html.Append("<footer>\n"), footer.Blocks).Append("</footer>\n");
            }
            var bytes = Encoding.UTF8.GetBytes(html.Append("</body>\n</html>\n").ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static StringBuilder WriteBlocks(StringBuilder html, System.Collections.Generic.IEnumerable<Block> blocks)
        {
            string list = null;
            foreach (var block in blocks)
            {
                var listTag = block is Paragraph { ListFormat.Style: ListStyle style } ? style.Template == ListTemplateType.NumberDefault ? "ol" : "ul" : null;
                bool listItem = listTag != null;
                if (list != null && list != listTag) html.Append("</").Append(list).Append(">\n");
                if (listItem && list != listTag) html.Append('<').Append(listTag).Append(">\n");
                list = listTag;
                switch (block)
                {
                    case Paragraph paragraph:
                        var name = paragraph.ParagraphFormat.Style?.Name ?? "";
                        var tag = listItem ? "li" : name.StartsWith("Heading ") && name.Length == 9 ? "h" + name[8] : "p";
                        var align = paragraph.ParagraphFormat.Alignment == HorizontalAlignment.Left ? "" : $" style=\"text-align:{paragraph.ParagraphFormat.Alignment.ToString().ToLowerInvariant()}\"";
                        html.Append('<').Append(tag).Append(align).Append('>');
                        foreach (var inline in paragraph.Inlines) WriteInline(html, inline);
                        html.Append("</").Append(tag).Append(">\n");
                        break;
                    case Table table:
                        html.Append("<table border=\"1\">\n");
                        foreach (var row in table.Rows)
                        {
                            html.Append("<tr>");
                            foreach (var cell in row.Cells)
                                WriteBlocks(html.Append(cell.ColumnSpan > 1 ? $"<td colspan=\"{cell.ColumnSpan}\">" : "<td>"), cell.Blocks).Append("</td>");
                            html.Append("</tr>\n");
                        }
                        html.Append("</table>\n");
                        break;
                    case TableOfEntries toc:
                        WriteBlocks(html, toc.Entries);
                        break;
                }
            }
            if (list != null) html.Append("</").Append(list).Append(">\n");
            return html;
        }

        private static void WriteInline(StringBuilder html, Inline inline)
        {
            switch (inline)
            {
                case Run run:
                    var format = run.CharacterFormat;
                    var style = (format.FontColor is Color c ? $"color:#{c.Hex};" : "") + (format.HighlightColor is Color h ? $"background-color:#{h.Hex};" : "")
                                + (format.FontName != null ? $"font-family:{format.FontName};" : "") + (format.Size > 0 ? $"font-size:{format.Size}pt;" : "");
                    var open = (format.Bold ? "<b>" : "") + (format.Italic ? "<i>" : "") + (format.UnderlineStyle == UnderlineType.Single ? "<u>" : "") + (format.Strikethrough ? "<s>" : "");
                    var close = (format.Strikethrough ? "</s>" : "") + (format.UnderlineStyle == UnderlineType.Single ? "</u>" : "") + (format.Italic ? "</i>" : "") + (format.Bold ? "</b>" : "");
                    html.Append(style.Length > 0 ? $"<span style=\"{style}\">" : "").Append(open).Append(Regex.Replace(WebUtility.HtmlEncode(run.Value), "\r\n|\r|\n", "<br>")).Append(close).Append(style.Length > 0 ? "</span>" : "");
                    break;
                case Hyperlink link:
                    html.Append($"<a href=\"{WebUtility.HtmlEncode(link.Address)}\">{WebUtility.HtmlEncode(link.DisplayText)}</a>");
                    break;
                case Picture picture:
                    html.Append($"<img width=\"{picture.Layout.Size.Width / 0.75:0}\" height=\"{picture.Layout.Size.Height / 0.75:0}\" src=\"data:image/{(ImageInfo.IsPng(picture.Data) ? "png" : "jpeg")};base64,{Convert.ToBase64String(picture.Data)}\">");
                    break;
                case SpecialCharacter { CharacterType: SpecialCharacterType.PageBreak }:
                    html.Append("<br style=\"page-break-before:always\">");
                    break;
                case SpecialCharacter { CharacterType: SpecialCharacterType.LineBreak }:
                    html.Append("<br>");
                    break;
                default:
                    html.Append(WebUtility.HtmlEncode(inline.TextOf()));
                    break;
            }
        }

        public static DocumentModel Read(string text)
        {
            var html = new HtmlDocument();
            html.LoadHtml(text);
            var document = new DocumentModel();
            var section = new Section(document);
            document.Sections.Add(section);
            var body = html.DocumentNode.SelectSingleNode("//body") ?? html.DocumentNode;
            ReadBlocks(body, section.Blocks, document, 0);
            return document;
        }

        private static bool IsBlock(HtmlNode node) => node.NodeType == HtmlNodeType.Element && Regex.IsMatch(node.Name,
            "^(p|div|h[1-6]|ul|ol|li|table|blockquote|pre|section|article|header|footer|main|nav|hr|thead|tbody|tfoot|tr|td|th)$");

        private static void ReadBlocks(HtmlNode parent, ElementCollection<Block> blocks, DocumentModel document, int listLevel)
        {
            Paragraph loose = null;
            foreach (var node in parent.ChildNodes)
            {
                if (node.NodeType == HtmlNodeType.Comment || node.Name is "head" or "style" or "script" or "title") continue;
                if (!IsBlock(node))
                {
                    if (loose == null && node.NodeType == HtmlNodeType.Text && string.IsNullOrWhiteSpace(node.InnerText)) continue;
                    if (loose == null) blocks.Add(loose = new Paragraph(document));
                    ReadInlines(node, loose, new CharacterFormat());
                    continue;
                }
                loose = null;
                if (node.GetAttributeValue("style", "").Contains("page-break-before"))
                {
                    var pageBreak = new Paragraph(document);
                    pageBreak.Inlines.Add(new SpecialCharacter(document, SpecialCharacterType.PageBreak));
                    blocks.Add(pageBreak);
                }
                switch (node.Name)
                {
                    case "p" or "pre" or "h1" or "h2" or "h3" or "h4" or "h5" or "h6":
                        var paragraph = new Paragraph(document);
                        if (node.Name[0] == 'h')
                            paragraph.ParagraphFormat.Style = (ParagraphStyle)document.Styles.GetOrAdd(StyleTemplateType.Heading1 + (node.Name[1] - '1'));
                        foreach (var child in node.ChildNodes) ReadInlines(child, paragraph, new CharacterFormat());
                        blocks.Add(paragraph);
                        break;
                    case "ul" or "ol":
                        foreach (var item in node.Elements("li"))
                        {
                            var entry = new Paragraph(document);
                            entry.ListFormat.Style = new ListStyle(node.Name == "ul" ? ListTemplateType.BulletDefault : ListTemplateType.NumberDefault);
                            entry.ListFormat.ListLevelNumber = listLevel;
                            foreach (var child in item.ChildNodes.Where(c => c.Name is not ("ul" or "ol"))) ReadInlines(child, entry, new CharacterFormat());
                            blocks.Add(entry);
                            foreach (var nested in item.ChildNodes.Where(c => c.Name is "ul" or "ol").ToList())
                            {
                                var wrapper = HtmlNode.CreateNode("<div></div>");
                                wrapper.AppendChild(nested.Clone());
                                ReadBlocks(wrapper, blocks, document, listLevel + 1);
                            }
                        }
                        break;
                    case "table":
                        var table = new Table(document);
                        foreach (var row in node.Descendants("tr").Where(r => r.Ancestors("table").First() == node))
                        {
                            var tableRow = new TableRow(document);
                            foreach (var cell in row.Elements("td").Concat(row.Elements("th")))
                            {
                                var tableCell = new TableCell(document) { ColumnSpan = cell.GetAttributeValue("colspan", 1) };
                                ReadBlocks(cell, tableCell.Blocks, document, 0);
                                if (tableCell.Blocks.Count == 0) tableCell.Blocks.Add(new Paragraph(document));
                                tableRow.Cells.Add(tableCell);
                            }
                            table.Rows.Add(tableRow);
                        }
                        blocks.Add(table);
                        break;
                    case "hr":
                        break;
                    default:
                        ReadBlocks(node, blocks, document, listLevel);
                        break;
                }
            }
        }

        private static void ReadInlines(HtmlNode node, Paragraph paragraph, CharacterFormat format)
        {
            var document = paragraph.Document;
            switch (node.NodeType)
            {
                case HtmlNodeType.Text:
                    var text = Regex.Replace(WebUtility.HtmlDecode(node.InnerText), @"\s+", " ");
                    if (paragraph.Inlines.Count == 0) text = text.TrimStart();
                    if (text.Length > 0) paragraph.Inlines.Add(new Run(document, text) { CharacterFormat = format.Clone() });
                    return;
                case HtmlNodeType.Element:
                    break;
                default:
                    return;
            }
            var inner = format.Clone();
            switch (node.Name)
            {
                case "br":
                    paragraph.Inlines.Add(new SpecialCharacter(document, node.GetAttributeValue("style", "").Contains("page-break") ? SpecialCharacterType.PageBreak : SpecialCharacterType.LineBreak));
                    return;
                case "a" when node.GetAttributeValue("href", null) is string href:
                    paragraph.Inlines.Add(new Hyperlink(document, WebUtility.HtmlDecode(node.InnerText), WebUtility.HtmlDecode(href)));
                    return;
                case "img" when node.GetAttributeValue("src", "") is string src && src.StartsWith("data:image/") && src.Contains(";base64,"):
                    paragraph.Inlines.Add(new Picture(document, Convert.FromBase64String(src.Substring(src.IndexOf(',') + 1))));
                    return;
                case "b" or "strong":
                    inner.Bold = true;
                    break;
                case "i" or "em":
                    inner.Italic = true;
                    break;
                case "u" or "ins":
                    inner.UnderlineStyle = UnderlineType.Single;
                    break;
                case "s" or "strike" or "del":
                    inner.Strikethrough = true;
                    break;
                case "code":
                    inner.FontName = "Consolas";
                    break;
            }
            foreach (var child in node.ChildNodes) ReadInlines(child, paragraph, inner);
        }
    }
}
