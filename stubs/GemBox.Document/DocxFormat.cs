// Stand-in for GemBox.Document (see Core.cs): .docx writing and reading through
// DocumentFormat.OpenXml. What the tree holds goes into the file and comes back out of it: text,
// paragraph and table styles, run formatting, tables, page breaks, hyperlinks, pictures, fields as
// their codes, tables of contents, headers and footers, page setup, hyphenation settings and
// lists (one bullet and one numbered list definition, nine levels each).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using GemBox.Document.Drawing;
using GemBox.Document.Tables;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace GemBox.Document
{
    internal static class DocxFormat
    {
        private const string TocGallery = "Table of Contents";
        private const double EmuPerPoint = 12700;

        private static string Twips(double points) => ((int)Math.Round(points * 20)).ToString();
        private static double Points(string twips) => twips == null ? 0 : double.Parse(twips) / 20;

        // Letters and digits stay; any other character becomes _ and its four hex digits, so each
        // name has its own id.
        private static string IdOf(Style style) => string.Concat(style.Name.Select(c => char.IsLetterOrDigit(c) ? c.ToString() : $"_{(int)c:X4}"));

        // numId 1 is the bullet list, 2 the numbered one; each has its own abstract definition.
        private static W.Numbering WriteNumbering() => new W.Numbering(
            new[] { W.NumberFormatValues.Bullet, W.NumberFormatValues.Decimal }.Select((format, i) => new W.AbstractNum(
                Enumerable.Range(0, 9).Select(level => new W.Level(
                    new W.StartNumberingValue { Val = 1 }, new W.NumberingFormat { Val = format },
                    new W.LevelText { Val = i == 0 ? "\u2022" : $"%{level + 1}." },
                    new W.PreviousParagraphProperties(new W.Indentation { Left = (720 * (level + 1)).ToString(), Hanging = "360" })) { LevelIndex = level })) { AbstractNumberId = i })
            .Cast<OpenXmlElement>()
            .Concat(new[] { 1, 2 }.Select(id => new W.NumberingInstance(new W.AbstractNumId { Val = id - 1 }) { NumberID = id })));

        public static void Write(DocumentModel document, Stream stream)
        {
            using var package = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document);
            var main = package.AddMainDocumentPart();
            var body = new W.Body();
            main.Document = new W.Document(body);
            main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles(document.Styles.Select(WriteStyle));
            main.AddNewPart<NumberingDefinitionsPart>().Numbering = WriteNumbering();
            var hyphenation = document.HyphenationOptions;
            main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings(
                new W.AutoHyphenation { Val = hyphenation.AutoHyphenation },
                new W.ConsecutiveHyphenLimit { Val = (ushort)hyphenation.ConsecutiveHyphensLimit },
                new W.DoNotHyphenateCaps { Val = !hyphenation.HyphenateCaps });

            for (int i = 0; i < document.Sections.Count; i++)
            {
                var section = document.Sections[i];
                foreach (var block in section.Blocks) body.Append(WriteBlock(block, main));
                var properties = WriteSection(section, main);
                if (i == document.Sections.Count - 1) body.Append(properties);
                else body.Append(new W.Paragraph(new W.ParagraphProperties(properties)));
            }
        }

        private static W.Style WriteStyle(Style style)
        {
            var written = new W.Style(new W.StyleName { Val = style.Name }) { StyleId = IdOf(style), CustomStyle = true };
            switch (style)
            {
                case ParagraphStyle paragraph:
                    written.Type = W.StyleValues.Paragraph;
                    if (paragraph.BaseStyle != null) written.Append(new W.BasedOn { Val = IdOf(paragraph.BaseStyle) });
                    written.Append(new W.StyleParagraphProperties(ParagraphProperties(paragraph.ParagraphFormat, false).ChildElements.Select(e => e.CloneNode(true))));
                    written.Append(new W.StyleRunProperties(RunProperties(paragraph.CharacterFormat).ChildElements.Select(e => e.CloneNode(true))));
                    break;
                case TableStyle table:
                    written.Type = W.StyleValues.Table;
                    written.Append(new W.StyleRunProperties(RunProperties(table.CharacterFormat).ChildElements.Select(e => e.CloneNode(true))));
                    break;
            }
            return written;
        }

        private static W.ParagraphProperties ParagraphProperties(ParagraphFormat format, bool withStyle)
        {
            var properties = new W.ParagraphProperties();
            if (withStyle && format.Style != null) properties.Append(new W.ParagraphStyleId { Val = IdOf(format.Style) });
            properties.Append(new W.SpacingBetweenLines { Before = Twips(format.SpaceBefore), After = Twips(format.SpaceAfter) });
            properties.Append(new W.Justification
            {
                Val = format.Alignment switch
                {
                    HorizontalAlignment.Center => W.JustificationValues.Center,
                    HorizontalAlignment.Right => W.JustificationValues.Right,
                    HorizontalAlignment.Justify => W.JustificationValues.Both,
                    _ => W.JustificationValues.Left
                }
            });
            return properties;
        }

        private static W.RunProperties RunProperties(CharacterFormat format)
        {
            var properties = new W.RunProperties();
            if (format.FontName != null) properties.Append(new W.RunFonts { Ascii = format.FontName, HighAnsi = format.FontName, ComplexScript = format.FontName });
            if (format.Bold) properties.Append(new W.Bold());
            if (format.Italic) properties.Append(new W.Italic());
            if (format.Strikethrough) properties.Append(new W.Strike());
            if (format.FontColor is Color color) properties.Append(new W.Color { Val = color.Hex });
            if (format.Size > 0) properties.Append(new W.FontSize { Val = ((int)Math.Round(format.Size * 2)).ToString() });
            if (format.UnderlineStyle == UnderlineType.Single) properties.Append(new W.Underline { Val = W.UnderlineValues.Single });
            if (format.HighlightColor is Color highlight) properties.Append(new W.Shading { Val = W.ShadingPatternValues.Clear, Fill = highlight.Hex });
            return properties;
        }

        private static OpenXmlElement WriteBlock(Block block, OpenXmlPart part)
        {
            switch (block)
            {
                case Paragraph paragraph:
                    var properties = ParagraphProperties(paragraph.ParagraphFormat, true);
                    if (paragraph.ListFormat.Style is ListStyle list)
                        properties.NumberingProperties = new W.NumberingProperties(new W.NumberingLevelReference { Val = paragraph.ListFormat.ListLevelNumber },
                            new W.NumberingId { Val = list.Template == ListTemplateType.NumberDefault ? 2 : 1 });
                    properties.Append(new W.ParagraphMarkRunProperties(RunProperties(paragraph.CharacterFormatForParagraphMark).ChildElements.Select(e => e.CloneNode(true))));
                    var written = new W.Paragraph(properties);
                    foreach (var inline in paragraph.Inlines) written.Append(WriteInline(inline, part));
                    return written;
                case Table table:
                    var tableProperties = new W.TableProperties();
                    if (table.TableFormat.Style != null) tableProperties.Append(new W.TableStyle { Val = IdOf(table.TableFormat.Style) });
                    var width = table.TableFormat.PreferredWidth;
                    tableProperties.Append(width.Unit == TableWidthUnit.Percentage
                        ? new W.TableWidth { Type = W.TableWidthUnitValues.Pct, Width = ((int)(width.Value * 50)).ToString() }
                        : new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" });
                    tableProperties.Append(new W.TableJustification { Val = table.TableFormat.Alignment switch
                    {
                        HorizontalAlignment.Center => W.TableRowAlignmentValues.Center,
                        HorizontalAlignment.Right => W.TableRowAlignmentValues.Right,
                        _ => W.TableRowAlignmentValues.Left
                    } });
                    var options = table.TableFormat.StyleOptions;
                    tableProperties.Append(new W.TableLook
                    {
                        FirstRow = options.HasFlag(TableStyleOptions.FirstRow), LastRow = options.HasFlag(TableStyleOptions.LastRow),
                        FirstColumn = options.HasFlag(TableStyleOptions.FirstColumn), LastColumn = options.HasFlag(TableStyleOptions.LastColumn),
                        NoHorizontalBand = !options.HasFlag(TableStyleOptions.BandedRows), NoVerticalBand = !options.HasFlag(TableStyleOptions.BandedColumns)
                    });
                    int columns = table.Rows.Select(r => r.Cells.Sum(c => c.ColumnSpan)).DefaultIfEmpty(1).Max();
                    var writtenTable = new W.Table(tableProperties, new W.TableGrid(Enumerable.Range(0, columns).Select(_ => new W.GridColumn())));
                    foreach (var row in table.Rows)
                    {
                        var writtenRow = new W.TableRow();
                        foreach (var cell in row.Cells)
                        {
                            var writtenCell = new W.TableCell(new W.TableCellProperties(new W.GridSpan { Val = cell.ColumnSpan }));
                            foreach (var inner in cell.Blocks) writtenCell.Append(WriteBlock(inner, part));
                            if (!(writtenCell.LastChild is W.Paragraph)) writtenCell.Append(new W.Paragraph());
                            writtenRow.Append(writtenCell);
                        }
                        writtenTable.Append(writtenRow);
                    }
                    return writtenTable;
                case TableOfEntries toc:
                    // Every table of contents gets this same instruction, levels 1 to 3 with
                    // hyperlinks. Reading keeps only the entry paragraphs, so a table's own
                    // switches do not survive a save and a load. GemBox.Document keeps the table's
                    // field instruction.
                    var content = new W.SdtContentBlock(new W.Paragraph(new W.SimpleField { Instruction = "TOC \\o \"1-3\" \\h" }));
                    foreach (var entry in toc.Entries) content.Append(WriteBlock(entry, part));
                    return new W.SdtBlock(new W.SdtProperties(new W.SdtContentDocPartObject(new W.DocPartGallery { Val = TocGallery })), content);
                default:
                    throw new NotSupportedException(block.ElementType + " cannot be written.");
            }
        }

        private static OpenXmlElement WriteInline(Inline inline, OpenXmlPart part)
        {
            switch (inline)
            {
                case Run run:
                    var written = new W.Run(RunProperties(run.CharacterFormat));
                    var pieces = run.Value.Split('\t');
                    for (int i = 0; i < pieces.Length; i++)
                    {
                        if (i > 0) written.Append(new W.TabChar());
                        written.Append(new W.Text(pieces[i]) { Space = SpaceProcessingModeValues.Preserve });
                    }
                    return written;
                case SpecialCharacter special:
                    return new W.Run(special.CharacterType == SpecialCharacterType.LineBreak ? new W.Break() : new W.Break { Type = W.BreakValues.Page });
                case Field field:
                    return new W.SimpleField(new W.Run(new W.Text(field.Result))) { Instruction = field.Code };
                case Hyperlink hyperlink:
                    var relation = part.AddHyperlinkRelationship(new Uri(hyperlink.Address, UriKind.RelativeOrAbsolute), true);
                    return new W.Hyperlink(new W.Run(new W.RunProperties(new W.Color { Val = "0563C1" }, new W.Underline { Val = W.UnderlineValues.Single }),
                        new W.Text(hyperlink.DisplayText) { Space = SpaceProcessingModeValues.Preserve })) { Id = relation.Id };
                case Picture picture:
                    // Any picture data that is not PNG is stored as a JPEG part; GemBox.Document
                    // also handles other formats such as GIF and BMP.
                    var type = ImageInfo.IsPng(picture.Data) ? ImagePartType.Png : ImagePartType.Jpeg;
                    var image = part switch
                    {
                        MainDocumentPart main => main.AddImagePart(type),
                        HeaderPart header => header.AddImagePart(type),
                        _ => ((FooterPart)part).AddImagePart(type)
                    };
                    using (var data = new MemoryStream(picture.Data)) image.FeedData(data);
                    long cx = (long)(picture.Layout.Size.Width * EmuPerPoint), cy = (long)(picture.Layout.Size.Height * EmuPerPoint);
                    int id = Math.Abs(picture.GetHashCode() % 100000) + 1;
                    return new W.Run(new W.Drawing(
                        "<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" " +
                        "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                        $"<wp:inline><wp:extent cx=\"{cx}\" cy=\"{cy}\"/><wp:docPr id=\"{id}\" name=\"Picture {id}\"/><a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">" +
                        $"<pic:pic><pic:nvPicPr><pic:cNvPr id=\"{id}\" name=\"image\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"{part.GetIdOfPart(image)}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>" +
                        $"<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"{cx}\" cy=\"{cy}\"/></a:xfrm><a:prstGeom prst=\"rect\"/></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing>"));
                default:
                    throw new NotSupportedException(inline.ElementType + " cannot be written.");
            }
        }

        private static W.SectionProperties WriteSection(Section section, MainDocumentPart main)
        {
            var properties = new W.SectionProperties();
            foreach (var headerFooter in section.HeadersFooters)
            {
                // Each footer, and anything else that is not a default header, becomes a default
                // footer reference, since this stub has no first-page or even-page types.
                if (headerFooter.HeaderFooterType == HeaderFooterType.HeaderDefault)
                {
                    var part = main.AddNewPart<HeaderPart>();
                    part.Header = new W.Header(headerFooter.Blocks.Select(b => WriteBlock(b, part)));
                    properties.Append(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
                }
                else
                {
                    var part = main.AddNewPart<FooterPart>();
                    part.Footer = new W.Footer(headerFooter.Blocks.Select(b => WriteBlock(b, part)));
                    properties.Append(new W.FooterReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
                }
            }
            var setup = section.PageSetup;
            properties.Append(new W.PageSize
            {
                Width = uint.Parse(Twips(setup.PageWidth)), Height = uint.Parse(Twips(setup.PageHeight)), Code = (ushort)setup.PaperType,
                Orient = setup.Orientation == Orientation.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait
            });
            // The header and footer distances are written as a fixed 720 twips (36 pt) and the
            // gutter as 0. This stub's PageMargins has no such members, unlike GemBox.Document,
            // which writes its own values.
            properties.Append(new W.PageMargin
            {
                Top = int.Parse(Twips(setup.PageMargins.Top)), Bottom = int.Parse(Twips(setup.PageMargins.Bottom)),
                Left = uint.Parse(Twips(setup.PageMargins.Left)), Right = uint.Parse(Twips(setup.PageMargins.Right)), Header = 720, Footer = 720, Gutter = 0
            });
            // Only the column count is written, because this stub's TextColumnCollection keeps
            // nothing else; GemBox.Document also keeps column widths and spacing.
            properties.Append(new W.Columns { ColumnCount = (short)setup.TextColumns.Count });
            return properties;
        }

        public static DocumentModel Read(Stream stream)
        {
            using var package = WordprocessingDocument.Open(stream, false);
            var main = package.MainDocumentPart;
            var document = new DocumentModel();
            var styles = ReadStyles(document, main.StyleDefinitionsPart?.Styles);
            var settings = main.DocumentSettingsPart?.Settings;
            if (settings != null)
            {
                document.HyphenationOptions.AutoHyphenation = settings.GetFirstChild<W.AutoHyphenation>()?.Val?.Value ?? false;
                document.HyphenationOptions.ConsecutiveHyphensLimit = settings.GetFirstChild<W.ConsecutiveHyphenLimit>()?.Val?.Value ?? 0;
                document.HyphenationOptions.HyphenateCaps = !(settings.GetFirstChild<W.DoNotHyphenateCaps>()?.Val?.Value ?? false);
            }

            var section = new Section(document);
            foreach (var element in main.Document.Body.ChildElements)
            {
                var sectionProperties = element as W.SectionProperties ?? (element as W.Paragraph)?.ParagraphProperties?.SectionProperties;
                if (element is W.Paragraph last && sectionProperties != null && last.Elements<W.Run>().Any())
                    section.Blocks.Add(ReadParagraph(last, document, styles, main));
                if (sectionProperties != null)
                {
                    ReadSection(section, sectionProperties, document, styles, main);
                    document.Sections.Add(section);
                    section = new Section(document);
                    continue;
                }
                var block = ReadBlock(element, document, styles, main);
                if (block != null) section.Blocks.Add(block);
            }
            if (section.Blocks.Count > 0 || document.Sections.Count == 0) document.Sections.Add(section);
            return document;
        }

        private static Dictionary<string, Style> ReadStyles(DocumentModel document, W.Styles written)
        {
            var styles = new Dictionary<string, Style>();
            if (written == null) return styles;
            var bases = new Dictionary<ParagraphStyle, string>();
            foreach (var style in written.Elements<W.Style>())
            {
                var name = style.StyleName?.Val?.Value ?? style.StyleId?.Value;
                if (name == null || document.Styles.Contains(name)) continue;
                var runProperties = style.StyleRunProperties;
                Style read;
                // Character and numbering styles fall to the final continue and are dropped.
                // GemBox.Document loads character styles as well.
                if (style.Type?.Value == W.StyleValues.Table)
                    read = new TableStyle(name) { CharacterFormat = ReadRunProperties(runProperties) };
                else if (style.Type == null || style.Type.Value == W.StyleValues.Paragraph)
                {
                    var paragraphStyle = new ParagraphStyle(name) { CharacterFormat = ReadRunProperties(runProperties) };
                    ReadParagraphProperties(style.StyleParagraphProperties, paragraphStyle.ParagraphFormat);
                    if (style.BasedOn?.Val?.Value is string basedOn) bases[paragraphStyle] = basedOn;
                    read = paragraphStyle;
                }
                else continue;
                document.Styles.Add(read);
                styles[style.StyleId?.Value ?? name] = read;
            }
            foreach (var (style, basedOn) in bases)
                style.BaseStyle = styles.GetValueOrDefault(basedOn) as ParagraphStyle;
            return styles;
        }

        private static CharacterFormat ReadRunProperties(OpenXmlElement properties)
        {
            var format = new CharacterFormat();
            if (properties == null) return format;
            format.Bold = properties.GetFirstChild<W.Bold>() != null;
            format.Italic = properties.GetFirstChild<W.Italic>() != null;
            format.Strikethrough = properties.GetFirstChild<W.Strike>() != null;
            // Only the Ascii font name is read back. Writing puts the same name in all three
            // slots, so a file this stub writes round-trips, but a file with different high-ANSI
            // or complex-script fonts does not.
            format.FontName = properties.GetFirstChild<W.RunFonts>()?.Ascii?.Value;
            if (properties.GetFirstChild<W.Color>()?.Val?.Value is string color && color.Length == 6) format.FontColor = Color.FromHex(color);
            if (properties.GetFirstChild<W.FontSize>()?.Val?.Value is string size) format.Size = double.Parse(size) / 2;
            if (properties.GetFirstChild<W.Underline>()?.Val?.Value == W.UnderlineValues.Single) format.UnderlineStyle = UnderlineType.Single;
            if (properties.GetFirstChild<W.Shading>()?.Fill?.Value is string fill && fill.Length == 6) format.HighlightColor = Color.FromHex(fill);
            return format;
        }

        private static void ReadParagraphProperties(OpenXmlElement properties, ParagraphFormat format)
        {
            if (properties == null) return;
            var spacing = properties.GetFirstChild<W.SpacingBetweenLines>();
            format.SpaceBefore = Points(spacing?.Before?.Value);
            format.SpaceAfter = Points(spacing?.After?.Value);
            var alignment = properties.GetFirstChild<W.Justification>()?.Val?.Value;
            format.Alignment = alignment == W.JustificationValues.Center ? HorizontalAlignment.Center
                : alignment == W.JustificationValues.Right ? HorizontalAlignment.Right
                : alignment == W.JustificationValues.Both ? HorizontalAlignment.Justify : HorizontalAlignment.Left;
        }

        private static Block ReadBlock(OpenXmlElement element, DocumentModel document, Dictionary<string, Style> styles, OpenXmlPart part)
        {
            switch (element)
            {
                case W.Paragraph paragraph:
                    return ReadParagraph(paragraph, document, styles, part);
                case W.Table written:
                    var table = new Table(document);
                    var properties = written.GetFirstChild<W.TableProperties>();
                    if (properties?.TableStyle?.Val?.Value is string styleId) table.TableFormat.Style = styles.GetValueOrDefault(styleId) as TableStyle;
                    if (properties?.TableWidth is W.TableWidth width && width.Type?.Value == W.TableWidthUnitValues.Pct)
                        table.TableFormat.PreferredWidth = new TableWidth(double.Parse(width.Width.Value) / 50, TableWidthUnit.Percentage);
                    var justification = properties?.TableJustification?.Val?.Value;
                    table.TableFormat.Alignment = justification == W.TableRowAlignmentValues.Center ? HorizontalAlignment.Center
                        : justification == W.TableRowAlignmentValues.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                    if (properties?.TableLook is W.TableLook look)
                        table.TableFormat.StyleOptions =
                            (look.FirstRow?.Value == true ? TableStyleOptions.FirstRow : 0) | (look.LastRow?.Value == true ? TableStyleOptions.LastRow : 0) |
                            (look.FirstColumn?.Value == true ? TableStyleOptions.FirstColumn : 0) | (look.LastColumn?.Value == true ? TableStyleOptions.LastColumn : 0) |
                            (look.NoHorizontalBand?.Value == false ? TableStyleOptions.BandedRows : 0) | (look.NoVerticalBand?.Value == false ? TableStyleOptions.BandedColumns : 0);
                    foreach (var writtenRow in written.Elements<W.TableRow>())
                    {
                        var row = new TableRow(document);
                        foreach (var writtenCell in writtenRow.Elements<W.TableCell>())
                        {
                            var cell = new TableCell(document) { ColumnSpan = writtenCell.TableCellProperties?.GridSpan?.Val?.Value ?? 1 };
                            foreach (var inner in writtenCell.ChildElements)
                                if (ReadBlock(inner, document, styles, part) is Block block) cell.Blocks.Add(block);
                            row.Cells.Add(cell);
                        }
                        table.Rows.Add(row);
                    }
                    return table;
                case W.SdtBlock sdt when sdt.Descendants<W.DocPartGallery>().Any(g => g.Val?.Value == TocGallery):
                    var toc = new TableOfEntries(document, FieldType.TOC);
                    foreach (var entry in sdt.SdtContentBlock.Elements<W.Paragraph>().Where(p => !p.Elements<W.SimpleField>().Any()))
                        toc.Entries.Add(ReadParagraph(entry, document, styles, part));
                    return toc;
                // Any other body element is dropped, including content controls that are not a
                // table of contents, bookmarks and section-level extras; GemBox.Document reads
                // content controls as elements of their own.
                default:
                    return null;
            }
        }

        private static Paragraph ReadParagraph(W.Paragraph written, DocumentModel document, Dictionary<string, Style> styles, OpenXmlPart part)
        {
            var paragraph = new Paragraph(document);
            var properties = written.ParagraphProperties;
            ReadParagraphProperties(properties, paragraph.ParagraphFormat);
            if (properties?.ParagraphStyleId?.Val?.Value is string styleId) paragraph.ParagraphFormat.Style = styles.GetValueOrDefault(styleId) as ParagraphStyle;
            paragraph.CharacterFormatForParagraphMark = ReadRunProperties(properties?.ParagraphMarkRunProperties);
            if (properties?.NumberingProperties is W.NumberingProperties numbering && numbering.NumberingId?.Val?.Value is int numId && numId > 0)
            {
                int level = numbering.NumberingLevelReference?.Val?.Value ?? 0;
                var definitions = ((WordprocessingDocument)part.OpenXmlPackage).MainDocumentPart.NumberingDefinitionsPart?.Numbering;
                var abstractId = definitions?.Elements<W.NumberingInstance>().FirstOrDefault(n => n.NumberID?.Value == numId)?.AbstractNumId?.Val?.Value;
                var format = definitions?.Elements<W.AbstractNum>().FirstOrDefault(a => a.AbstractNumberId?.Value == abstractId)?
                    .Elements<W.Level>().FirstOrDefault(l => l.LevelIndex?.Value == level)?.NumberingFormat?.Val?.Value;
                // Any list becomes one of this stub's two lists, bullet or numbered, according to
                // the level's number format. Its start value, level text and indents are not kept,
                // unlike in GemBox.Document, which keeps the list definitions.
                paragraph.ListFormat.Style = new ListStyle(format == null || format == W.NumberFormatValues.Bullet ? ListTemplateType.BulletDefault : ListTemplateType.NumberDefault);
                paragraph.ListFormat.ListLevelNumber = level;
            }
            foreach (var child in written.ChildElements)
            {
                switch (child)
                {
                    case W.Run run:
                        ReadRun(run, paragraph, part);
                        break;
                    case W.Hyperlink link:
                        var address = part.HyperlinkRelationships.FirstOrDefault(r => r.Id == link.Id?.Value)?.Uri.OriginalString ?? link.Anchor?.Value ?? "";
                        paragraph.Inlines.Add(new Hyperlink(document, link.InnerText, address));
                        break;
                    // Only w:fldSimple is read as a field. A field written with w:fldChar runs
                    // loses its code, because ReadRun skips instruction text, and it survives only
                    // as its result text in plain runs. GemBox.Document reads both forms as
                    // fields.
                    case W.SimpleField simple:
                        var field = FieldCodes.Parse(document, simple.Instruction?.Value ?? "");
                        if (field == null) paragraph.Inlines.Add(new Run(document, simple.InnerText));
                        else
                        {
                            field.Result = simple.InnerText;
                            paragraph.Inlines.Add(field);
                        }
                        break;
                }
            }
            return paragraph;
        }

        /// <summary>
        /// Run children other than text, tabs, breaks and drawings are dropped, for example
        /// symbols, soft hyphens and field characters.
        /// </summary>
        private static void ReadRun(W.Run run, Paragraph paragraph, OpenXmlPart part)
        {
            var document = paragraph.Document;
            var format = ReadRunProperties(run.RunProperties);
            Run current = null;
            foreach (var child in run.ChildElements)
            {
                switch (child)
                {
                    case W.Text text:
                        if (current == null) paragraph.Inlines.Add(current = new Run(document, "") { CharacterFormat = format.Clone() });
                        current.Value += text.Text;
                        break;
                    case W.TabChar:
                        if (current == null) paragraph.Inlines.Add(current = new Run(document, "") { CharacterFormat = format.Clone() });
                        current.Value += "\t";
                        break;
                    case W.Break lineBreak:
                        paragraph.Inlines.Add(new SpecialCharacter(document, lineBreak.Type?.Value == W.BreakValues.Page ? SpecialCharacterType.PageBreak : SpecialCharacterType.LineBreak));
                        current = null;
                        break;
                    case W.Drawing drawing:
                        var blip = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().FirstOrDefault();
                        if (blip?.Embed?.Value is string id && part.GetPartById(id) is ImagePart image)
                        {
                            using var data = image.GetStream();
                            using var copy = new MemoryStream();
                            data.CopyTo(copy);
                            var picture = new Picture(document, copy.ToArray());
                            var extent = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().FirstOrDefault();
                            if (extent != null) picture.Layout = new InlineLayout(new Size(extent.Cx.Value / EmuPerPoint, extent.Cy.Value / EmuPerPoint));
                            paragraph.Inlines.Add(picture);
                        }
                        current = null;
                        break;
                }
            }
        }

        private static void ReadSection(Section section, W.SectionProperties properties, DocumentModel document, Dictionary<string, Style> styles, MainDocumentPart main)
        {
            var setup = section.PageSetup;
            if (properties.GetFirstChild<W.PageSize>() is W.PageSize size)
            {
                if (size.Code?.Value is ushort code && Enum.IsDefined(typeof(PaperType), (int)code)) setup.PaperType = (PaperType)code;
                setup.PageWidth = Points(size.Width?.Value.ToString());
                setup.PageHeight = Points(size.Height?.Value.ToString());
                if (size.Orient?.Value == W.PageOrientationValues.Landscape) setup.Orientation = Orientation.Landscape;
            }
            if (properties.GetFirstChild<W.PageMargin>() is W.PageMargin margin)
            {
                setup.PageMargins.Top = Points(margin.Top?.Value.ToString());
                setup.PageMargins.Bottom = Points(margin.Bottom?.Value.ToString());
                setup.PageMargins.Left = Points(margin.Left?.Value.ToString());
                setup.PageMargins.Right = Points(margin.Right?.Value.ToString());
            }
            if (properties.GetFirstChild<W.Columns>()?.ColumnCount?.Value is short columns) setup.TextColumns = new TextColumnCollection(columns);
            foreach (var reference in properties.Elements<W.HeaderFooterReferenceType>())
            {
                var part = main.GetPartById(reference.Id);
                // Header and footer references are all taken as default ones, whatever their type
                // attribute says, so first-page and even-page headers and footers are read in as
                // extra default ones.
                var headerFooter = new HeaderFooter(document, reference is W.HeaderReference ? HeaderFooterType.HeaderDefault : HeaderFooterType.FooterDefault);
                foreach (var element in part.RootElement.ChildElements)
                    if (ReadBlock(element, document, styles, part) is Block block) headerFooter.Blocks.Add(block);
                section.HeadersFooters.Add(headerFooter);
            }
        }
    }
}
