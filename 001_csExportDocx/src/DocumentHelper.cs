/*
 * Builds and edits Word-style documents on top of a GemBox.Document DocumentModel through a
 * chainable API, where most methods return the helper itself. Three fields carry the shared state:
 * the document model, the active section that append methods write into, and the current paragraph
 * style given to newly started paragraphs. Helpers come from Load, CreateDocumentModel or the
 * public constructor, and copies come from CloneDocument and CopyChaptersToNewDocument. Text
 * methods append to the last paragraph of the active section, and WriteLine leaves an empty
 * paragraph for the next write; a small Markdown-like parser turns lines into headings, bullet
 * items and formatted runs. Other groups split the document into chapters by heading style, merge
 * or replace text, build tables, insert barcode fields and export pages or chapters.
 */
using GemBox.Document;
using GemBox.Document.Tables;
using GemBox.Document.Drawing;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection; // dodato za assembly version
using System.Diagnostics; // Dodato za Debug

namespace csExportDocx
{
    /// <summary>
    /// Chapter and heading numbers here are 1-based and count paragraphs whose style name equals
    /// "Heading N", compared case-insensitively, in document order. Some methods search nested
    /// elements through GetChildElements(true), others only the top-level blocks of each section,
    /// so the same number can pick different headings when a heading sits inside a table.
    /// </summary>
    public class DocumentHelper
    {
        /// <summary>
        /// Target of almost every append method, which dereference it with the null-forgiving
        /// operator and fail with NullReferenceException while it is null. Load and
        /// CreateDocumentModel set it, but the public constructor does not, so helpers from
        /// CloneDocument and CopyChaptersToNewDocument need SetActiveSection or AddNewSection
        /// first. AddHeading, AddRtfTextToNewParagraph and AddImage with a new paragraph move it to
        /// the last section.
        /// </summary>
        private Section? activeSection = null;
        /// <summary>
        /// Paragraph style proxy given to paragraphs that Write, WriteLine and
        /// AddTextToNewParagraph start when no other style is named. Each public way to get a
        /// helper sets it to Normal, and GetCurrentStyle restores Normal if it is ever null.
        /// </summary>
        private ParagraphStyleProxy? currentStyle = null;

        // Vraća verziju komponente iz assemblyja.
        public string GetVersion() => $"csExportDocx v{Assembly.GetExecutingAssembly().GetName().Version!}";

        // Stringovi formate za export dat tipova u stringove
        public string TimeSpanStringFormat { get; set; } = @"hh\:mm\:ss";
        /// <summary>
        /// Standard .NET format strings: "0.00" renders 3.14159 as "3.14", and "C2" gives a
        /// currency amount with two decimals using the current culture's symbol and separators.
        /// </summary>
        public string NumberStringFormat { get; set; } = "0.00";
        public string CurrencyStringFormat { get; set; } = "C2";
        /// <summary>
        /// Custom date pattern with two-digit day and month and a four-digit year joined by dashes;
        /// the time span format above escapes its colons because a colon is not a literal in
        /// TimeSpan custom formats unless escaped.
        /// </summary>
        public string DateFormat { get; set; } = "dd-MM-yyyy";

        /// <summary>
        /// Null only while a factory is still filling a helper made by the private constructor;
        /// methods that check it throw InvalidOperationException or ArgumentNullException, while
        /// others use it with the null-forgiving operator.
        /// </summary>
        private DocumentModel? documentModel { get; set; } = null;

        /// <summary>
        /// Lets Load and CreateDocumentModel create an empty helper in an object initializer and
        /// then set up the model, sections and style themselves.
        /// </summary>
        private DocumentHelper() { }

        /// <summary>
        /// Wraps a model that already exists. GetOrAdd returns the document's Normal style or adds
        /// it, so a current style exists even for a model that had none. The active section is left
        /// unset.
        /// </summary>
        public DocumentHelper(DocumentModel model)
        {
            documentModel = model;
            ParagraphStyle paragraphStyle = (ParagraphStyle)model.Styles.GetOrAdd(StyleTemplateType.Normal);
            SetCurrentStyle(new ParagraphStyleProxy(this, paragraphStyle));
        }

        public DocumentModel? GetDocument()
        {
            // The null-forgiving operator only silences the compiler; the result is still null
            // when no model is set, which InsertDocumentAtPosition checks for on the helper it
            // receives.
            return documentModel!;
        }

        /// <summary>
        /// Redirects later appends and page setup calls such as SetMargins, SetOrientation and
        /// SetColumns to the given section.
        /// </summary>
        public DocumentHelper SetActiveSection(Section section)
        {
            activeSection = section;
            return this;
        }

        /// <summary>
        /// Static because the key is set on GemBox's ComponentInfo for the whole process; call it
        /// before Load or CreateDocumentModel, since GemBox.Document needs a license set before it
        /// creates or loads documents.
        /// </summary>
        public static void SetLicense(string licenseKey)
        {
            ComponentInfo.SetLicense(licenseKey);
        }

        /// <summary>
        /// Opens a file through DocumentModel.Load, which picks the format from the extension
        /// unless loadOptions, such as those from CreateDocxLoadOptions, are passed. It guarantees
        /// at least one section so the append methods have a target, makes the last section active
        /// so new content follows what is already there, and sets the current style to Normal.
        /// </summary>
        public static DocumentHelper Load(string filePath, LoadOptions? loadOptions = null)
        {
            DocumentModel doc = loadOptions == null ? DocumentModel.Load(filePath) : DocumentModel.Load(filePath, loadOptions);
            var helper = new DocumentHelper
            {
                documentModel = doc
            };

            if (doc.Sections.Count == 0)
            {
                var newSection = new Section(doc);
                doc.Sections.Add(newSection);
                helper.activeSection = newSection;
            }
            else
            {
                helper.activeSection = doc.Sections.LastOrDefault();
            }
            // Whichever branch ran, the last section is the active one; for an empty file that is
            // the section just added.
            helper.activeSection = helper.documentModel.Sections.LastOrDefault();
            var normalStyle = (ParagraphStyle)doc.Styles.GetOrAdd(StyleTemplateType.Normal);
            helper.SetCurrentStyle(new ParagraphStyleProxy(helper, normalStyle));

            return helper;
        }

        /// <summary>
        /// Starts a blank document with one section. orientation is cast to Orientation without a
        /// check, while paperType must be a value defined in PaperType or
        /// ArgumentOutOfRangeException is thrown; the section is already in the model by then. The
        /// default 9 goes through the same check.
        /// </summary>
        public static DocumentHelper CreateDocumentModel(int orientation = 0, int paperType = 9)
        {
            var helper = new DocumentHelper
            {
                documentModel = new DocumentModel()
            };

            if (helper.documentModel.Sections.Count == 0)
            {
                var newSection = new Section(helper.documentModel);
                helper.documentModel.Sections.Add(newSection);
                helper.activeSection = newSection;
            }
            else
            {
                helper.activeSection = helper.documentModel.Sections.FirstOrDefault();
            }

            if (Enum.IsDefined(typeof(PaperType), paperType))
            {
                helper.activeSection!.PageSetup.PaperType = (PaperType)paperType;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(paperType), "Invalid paper type value.");
            }

            helper.activeSection!.PageSetup.Orientation = (Orientation)orientation;

            ParagraphStyle style = (ParagraphStyle)helper.documentModel.Styles.GetOrAdd(StyleTemplateType.Normal);
            helper.SetCurrentStyle(new ParagraphStyleProxy(helper, style));

            return helper;
        }

        /// <summary>
        /// Each of these small factories returns a new default options object, ready to adjust and
        /// pass to Load.
        /// </summary>
        public DocxLoadOptions CreateDocxLoadOptions()
        {
            return new DocxLoadOptions();
        }

        public DataSet CreateDataSet(string datasetname)
        {
            return new DataSet(datasetname);
        }

        public DataTableProxy CreateDataTable(string tablename)
        {
            return new DataTableProxy(this, new DataTable(tablename));
        }

        /// <summary>
        /// A blank name becomes "tabela_" plus the first 8 hex digits of a new GUID; the "N" format
        /// has no hyphens, so a name such as tabela_3f2a9c1d results.
        /// </summary>
        public DataTableProxy CreateDataTableFromMiniSchema(string cSchema, string tablename = "")
        {
            if (string.IsNullOrEmpty(tablename))
            {
                tablename = $"tabela_{Guid.NewGuid().ToString("N").Substring(0, 8)}";
            }
            return DocumentServices.CreateDataTableFromMiniSchema(this, cSchema, tablename);
        }

        public DataTableProxy CreateDataTable()
        {
            return new DataTableProxy(this);
        }

        public DataTableProxy JsonToDataTable(string json)
        {
            return DocumentServices.JsonToDataTable(this, json);
        }

        public PdfLoadOptions NewPdfLoadOptions()
        {
            return new PdfLoadOptions();
        }

        public TxtLoadOptions NewTxtLoadOptions()
        {
            return new TxtLoadOptions();
        }

        /// <summary>
        /// Without options the format follows the file extension; otherwise saveOptions decide.
        /// With no model nothing is written and no error is raised.
        /// </summary>
        public DocumentHelper Save(string filePath, SaveOptions? saveOptions = null)
        {
            if (saveOptions == null)
            {
                documentModel?.Save(filePath);
            }
            else
            {
                documentModel?.Save(filePath, saveOptions);
            }

            return this;
        }

        /// <summary>
        /// Returns the text of the number-th paragraph (1-based) whose style is named "Heading
        /// {nivo}", or an empty string when number is 0, negative or past the last one. With
        /// Heading 2 paragraphs "Intro", "Scope" and "Terms", GetHeadingByNumber(2, 2) returns
        /// "Scope" and GetHeadingByNumber(4, 2) returns "".
        /// </summary>
        public string GetHeadingByNumber(int number, int nivo = 1)
        {
            List<string> toc = new List<string>();
            // The deep search also visits paragraphs inside tables and other nested containers, so
            // a heading in a table cell counts toward the numbering.
            foreach (Element selement in documentModel!.GetChildElements(true, ElementType.Paragraph))
            {
                Paragraph paragraphNode = (Paragraph)selement;
                // Paragraphs without a style can't match a heading name and are passed over.
                if (paragraphNode.ParagraphFormat.Style is null)
                    continue;

                if (string.Equals(paragraphNode.ParagraphFormat.Style!.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase))
                {
                    // Line-break characters are removed and tabs become spaces so the heading
                    // comes back as a single line.
                    var text = selement.Content!.ToString()!.Replace("\r\n", "").Replace("\n", "").Replace("\r", "").Replace("\t", " ");
                    toc.Add(text);
                }
            }
            return (number > 0 && number <= toc.Count) ? toc[number - 1] : string.Empty;
        }

        /// <summary>
        /// Returns the text of the paragraphs between the chosen heading and the next heading of
        /// the same level, one line per paragraph joined with Environment.NewLine; for the last
        /// heading it runs to the end of the document. Lower-level headings in between are part of
        /// the content. Only paragraphs are collected, so a table contributes only through the
        /// paragraphs in its cells.
        /// </summary>
        public string GetContentByHeadingNumber(int number, int nivo = 1)
        {
            List<Paragraph> headings = new List<Paragraph>();
            List<Element> children = documentModel!.GetChildElements(true, ElementType.Paragraph).ToList();
            foreach (Element selement in children)
            {
                Paragraph paragraphNode = (Paragraph)selement;
                if (paragraphNode.ParagraphFormat.Style is null)
                    continue;

                if (string.Equals(paragraphNode.ParagraphFormat.Style!.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase))
                {
                    headings.Add(paragraphNode);
                }
            }

            if (number <= 0 || number > headings.Count) return string.Empty;

            var currentHeading = headings[number - 1];
            // Both bounds are indexes into the same flattened paragraph list, so the slice follows
            // document order across sections. For headings at indexes 2 and 7, number 1 gives
            // startIndex 3 and endIndex 7, returning paragraphs 3 to 6.
            int startIndex = children.IndexOf(currentHeading) + 1;
            int endIndex = children.Count;

            if (number < headings.Count)
            {
                var nextHeading = headings[number];
                endIndex = children.IndexOf(nextHeading);
            }

            List<string> contentLines = new List<string>();
            for (int i = startIndex; i < endIndex; i++)
            {
                Paragraph content = (Paragraph)children[i];
                var text = content.Content!.ToString()!.Replace("\r\n", "").Replace("\n", "").Replace("\r", "").Replace("\t", " ");
                contentLines.Add(text);
            }

            // A heading followed directly by the next heading of its level yields an empty string.
            return string.Join(Environment.NewLine, contentLines);
        }

        /// <summary>
        /// Adds a heading paragraph at the end of the last section and makes that section active.
        /// The style is found by offsetting from Heading1, so nivo 1 gives Heading1 and nivo 3
        /// gives Heading3; this relies on the heading members of StyleTemplateType following each
        /// other. After the heading an empty paragraph in the current style is added, so Write and
        /// WriteFormatted continue below the heading instead of inside it.
        /// </summary>
        public DocumentHelper AddHeading(string headingText, int nivo = 1)
        {
            if (documentModel == null)
                throw new ArgumentNullException(nameof(documentModel));

            Paragraph heading = new Paragraph(documentModel);
            heading.ParagraphFormat.Style = (ParagraphStyle)documentModel!.Styles.GetOrAdd((StyleTemplateType)((int)StyleTemplateType.Heading1 + (nivo - 1)));
            heading.Content.LoadText(headingText);

            // Proveri da li postoji sekcija u documentModel-u
            if (documentModel.Sections.Count == 0)
            {
                Section section = new Section(documentModel);
                section.Blocks.Add(heading);
                documentModel.Sections.Add(section);
                activeSection = section;
            }
            else
            {
                documentModel.Sections[documentModel.Sections.Count - 1].Blocks.Add(heading);
                activeSection = documentModel.Sections[documentModel.Sections.Count - 1];
            }

            // Dodaj novi paragraf sa "normal" stilom kao aktivni
            var normalParagraph = new Paragraph(documentModel);
            // Looked up by name in the document's style collection, so the current style must
            // already be registered there.
            normalParagraph.ParagraphFormat.Style = (ParagraphStyle)documentModel.Styles[GetCurrentStyle().Name];
            activeSection.Blocks.Add(normalParagraph);

            return this;
        }

        /// <summary>
        /// Renders one chapter as an RTF string: the heading chosen by number and level and every
        /// following paragraph and table up to, but not including, the next heading of the same
        /// level. Unlike GetHeadingByNumber, headings are counted only among the top-level blocks
        /// of each section, so a heading inside a table is not numbered here. Out-of-range numbers
        /// return an empty string.
        /// </summary>
        public string ExportHeadingContentToRtf(int number, int nivo = 1)
        {
            if (documentModel == null)
                throw new ArgumentNullException(nameof(documentModel));

            List<Paragraph> headings = new List<Paragraph>();
            foreach (Section section in documentModel.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    if (block is Paragraph paragraphNode)
                    {
                        if (paragraphNode.ParagraphFormat?.Style?.Name is null)
                        {
                            continue;
                        }
                        if (string.Equals(paragraphNode.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase))
                        {
                            headings.Add(paragraphNode);
                        }
                    }
                }
            }

            if (number <= 0 || number > headings.Count) return string.Empty;

            var currentHeading = headings[number - 1];

            bool found = false;
            // The chapter is copied into a separate document so it can be saved on its own while
            // the source stays as it is.
            DocumentModel newDocument = new DocumentModel();
            Section newSection = new Section(newDocument);
            newDocument.Sections.Add(newSection);

            foreach (Section section in documentModel.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    // The next same-level heading ends the copy: found is cleared, so later sections
                    // add nothing. The same check runs after copying.
                    if (found && block is Paragraph paragraphNode)
                    {
                        if (paragraphNode.ParagraphFormat?.Style?.Name != null && string.Equals(paragraphNode.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase) && paragraphNode != currentHeading)
                        {
                            found = false;
                            break;
                        }
                    }

                    if (block == currentHeading)
                    {
                        found = true;
                    }

                    if (found)
                    {
                        // Only paragraphs and tables are carried over; other block types inside
                        // the chapter are left out.
                        if (block is Paragraph paragraph)
                        {
                            // Import makes a deep copy that belongs to newDocument; the source
                            // block stays where it is.
                            newSection.Blocks.Add(newDocument.Import(paragraph, true, false));
                        }
                        else if (block is Table table)
                        {
                            newSection.Blocks.Add(newDocument.Import(table, true, false));
                        }

                        if (block is Paragraph endParagraph && endParagraph.ParagraphFormat?.Style?.Name != null && string.Equals(endParagraph.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase) && endParagraph != currentHeading)
                        {
                            break;
                        }
                    }
                }
            }

            // The position is reset to 0 after saving because the stream is left at its end, and
            // ReadToEnd would otherwise return an empty string.
            using (MemoryStream stream = new MemoryStream())
            {
                newDocument.Save(stream, SaveOptions.RtfDefault);

                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Same chapter selection and copy as ExportHeadingContentToRtf, differing only in saving
        /// with SaveOptions.HtmlDefault; a change to how chapters are delimited has to be made in
        /// both.
        /// </summary>
        public string ExportHeadingContentToHtml(int number, int nivo = 1)
        {
            if (documentModel == null)
                throw new ArgumentNullException(nameof(documentModel));

            List<Paragraph> headings = new List<Paragraph>();
            foreach (Section section in documentModel.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    if (block is Paragraph paragraphNode)
                    {
                        if (paragraphNode.ParagraphFormat?.Style?.Name is null)
                        {
                            continue;
                        }
                        if (string.Equals(paragraphNode.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase))
                        {
                            headings.Add(paragraphNode);
                        }
                    }
                }
            }

            if (number <= 0 || number > headings.Count) return string.Empty;

            var currentHeading = headings[number - 1];

            bool found = false;
            DocumentModel newDocument = new DocumentModel();
            Section newSection = new Section(newDocument);
            newDocument.Sections.Add(newSection);

            foreach (Section section in documentModel.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    if (found && block is Paragraph paragraphNode)
                    {
                        if (paragraphNode.ParagraphFormat?.Style?.Name != null && string.Equals(paragraphNode.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase) && paragraphNode != currentHeading)
                        {
                            found = false;
                            break;
                        }
                    }

                    if (block == currentHeading)
                    {
                        found = true;
                    }

                    if (found)
                    {
                        if (block is Paragraph paragraph)
                        {
                            newSection.Blocks.Add(newDocument.Import(paragraph, true, false));
                        }
                        else if (block is Table table)
                        {
                            newSection.Blocks.Add(newDocument.Import(table, true, false));
                        }

                        if (block is Paragraph endParagraph && endParagraph.ParagraphFormat?.Style?.Name != null && string.Equals(endParagraph.ParagraphFormat.Style.Name, $"Heading {nivo}", StringComparison.OrdinalIgnoreCase) && endParagraph != currentHeading)
                        {
                            break;
                        }
                    }
                }
            }

            using (MemoryStream stream = new MemoryStream())
            {
                newDocument.Save(stream, SaveOptions.HtmlDefault);

                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Fills "{{key}}" placeholders from a flat JSON object of string values. For
        /// {"total":"12.50"} every "{{total}}" in any paragraph, including those in table cells,
        /// becomes "12.50", and a null value empties the placeholder. JSON that isn't such an
        /// object makes Newtonsoft throw, and the literal null yields ArgumentException.
        /// </summary>
        public DocumentHelper PerformTextMerge(string jsonData)
        {
            if (documentModel == null)
                throw new ArgumentNullException(nameof(documentModel));

            Dictionary<string, string>? mergeData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);
            if (mergeData == null)
                throw new ArgumentException("Invalid JSON data", nameof(jsonData));

            // Obrada svih paragrafa u dokumentu
            foreach (Element selement in documentModel.GetChildElements(true, ElementType.Paragraph))
            {
                Paragraph paragraphNode = (Paragraph)selement;

                // Every occurrence of each placeholder in a paragraph is replaced, the last first, so
                // the earlier positions stay valid.
                foreach (KeyValuePair<string, string> entry in mergeData)
                {
                    var placeholder = "{{" + entry.Key + "}}";
                    var replacement = entry.Value;
                    // Matching is per paragraph, so a placeholder broken across a paragraph break
                    // is not replaced.
                    foreach (var found in paragraphNode.Content.Find(placeholder).Reverse().ToList())
                    {
                        found.LoadText(replacement ?? string.Empty);
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Removes whole chapters. The JSON array holds 1-based chapter numbers, where a chapter
        /// starts at a top-level paragraph styled heading 1 and runs to the next one; with [2] the
        /// second heading 1 and every block after it up to the third are removed. Blocks before the
        /// first heading 1 are never removed, and shouldDelete carries over section boundaries, so
        /// a chapter spanning sections goes in full.
        /// </summary>
        public DocumentHelper DeleteHeadingsWithContent(string jsonChapterIndexes)
        {
            var chapterIndexes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(jsonChapterIndexes);

            int currentChapterIndexNumber = 0;
            bool shouldDelete = false;
            List<Block> blocksToDelete = new List<Block>();

            // Blocks are only collected here and removed afterwards, because removing them inside
            // the foreach would change the very collection being enumerated.
            foreach (Section section in documentModel!.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    if (block is Paragraph paragraph)
                    {
                        // The comparison ignores case, so the usual "Heading 1" style name matches
                        // too.
                        if (paragraph.ParagraphFormat?.Style?.Name?.Equals("heading 1", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            currentChapterIndexNumber++;
                            shouldDelete = chapterIndexes!.Contains(currentChapterIndexNumber);
                        }
                    }

                    if (shouldDelete)
                    {
                        blocksToDelete.Add(block);
                    }
                }
            }

            foreach (Block block in blocksToDelete)
            {
                block?.ParentCollection?.Remove(block);
            }

            return this;
        }

        /// <summary>
        /// Converts Markdown to HTML with Markdig's advanced extensions and hands the result to
        /// AddHtmlToNewParagraph, so its blocks land at the end of the active section and any
        /// tables get that method's table style.
        /// </summary>
        public DocumentHelper InsertMarkdownAsHtml(string markdown, string cssFile = "")
        {
            if (documentModel == null) throw new ArgumentNullException(nameof(documentModel));

            // Configure the MarkdownPipeline
            var pipeline = new Markdig.MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

            // Convert Markdown to HTML using Markdig
            string htmlContent = Markdig.Markdown.ToHtml(markdown, pipeline);

            // Template with two tokens: SADRZAJ receives the converted HTML and <<>> the CSS text.
            // The content is put in first, so CSS that happens to contain SADRZAJ is not altered.
            string headerFooter = @"
<html>
<head>
<style type=""text/css"">
<<>>
</style>
</head>
<body>
<p>SADRZAJ</p>
</body>
</html>";
            headerFooter = headerFooter.Replace("SADRZAJ", htmlContent);
            // A CSS path is read whole with File.ReadAllText, which throws if the file is missing;
            // without a path the token is removed so no literal <<>> reaches the HTML loader.
            if (!string.IsNullOrEmpty(cssFile))
            {
                string cssContent = System.IO.File.ReadAllText(cssFile);
                headerFooter = headerFooter.Replace("<<>>", cssContent ?? "");
            }
            else
            {
                headerFooter = headerFooter.Replace("<<>>", "");
            }
            AddHtmlToNewParagraph(headerFooter);

            return this;
        }

        /// <summary>
        /// Builds a new document from chosen Heading 1 chapters and returns a new helper for it,
        /// leaving the source blocks in place. The JSON array lists 1-based chapter numbers counted
        /// over top-level blocks, and each selected chapter's blocks are deep-imported in order
        /// into the first section of the new document. If no chapter matches, the new document has
        /// no sections.
        /// </summary>
        public DocumentHelper CopyChaptersToNewDocument(string jsonChapterIndexes)
        {
            if (string.IsNullOrEmpty(jsonChapterIndexes))
                throw new ArgumentException("JSON string ne može biti null ili prazan", nameof(jsonChapterIndexes));

            var chapterIndexes = Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(jsonChapterIndexes);
            // Both the JSON literal null and an empty array are rejected, so at least one chapter
            // number is requested.
            if (chapterIndexes == null || chapterIndexes.Length == 0)
                throw new ArgumentException("Nevažeći JSON podaci", nameof(jsonChapterIndexes));

            var newDoc = new DocumentModel();
            newDoc.Settings.UpdateStylesOnOpen = true;
            documentModel?.Settings.Clone(newDoc);

            int currentChapterIndexNumber = 0;
            bool shouldCopy = false;

            // As in DeleteHeadingsWithContent, a chapter runs across section boundaries until the
            // next Heading 1, and blocks before the first Heading 1 are skipped.
            foreach (Section section in documentModel?.Sections!)
            {
                foreach (Block block in section.Blocks)
                {
                    if (block is Paragraph paragraph && paragraph.ParagraphFormat?.Style?.Name?.Equals("Heading 1", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        currentChapterIndexNumber++;
                        shouldCopy = chapterIndexes.Contains(currentChapterIndexNumber);
                    }

                    if (shouldCopy)
                    {
                        // All copied blocks go into one section, so the page setup, headers and
                        // footers of the source sections are not carried over.
                        if (newDoc.Sections.Count == 0) newDoc.Sections.Add(new Section(newDoc));
                        var importedBlock = newDoc.Import(block, true);
                        newDoc.Sections[0].Blocks.Add(importedBlock);
                    }
                }
            }

            // Style Title
            var titleStyle = (ParagraphStyle)newDoc.Styles.GetOrAdd(StyleTemplateType.Title);
            // Size is in points.
            titleStyle.CharacterFormat.Size = 16;

            // Style Heading1
            var heading1Style = (ParagraphStyle)newDoc.Styles.GetOrAdd(StyleTemplateType.Heading1);
            var originalHeading1Style = (ParagraphStyle)documentModel.Styles.GetOrAdd(StyleTemplateType.Heading1);
            // Clearing the list format of Heading 1 and, below, Heading 2 removes list numbering
            // attached to those styles in the new document.
            heading1Style.ListFormat.ClearFormatting();

            // Style Heading2
            var heading2Style = (ParagraphStyle)newDoc.Styles.GetOrAdd(StyleTemplateType.Heading2);
            heading2Style.ListFormat.ClearFormatting();

            // The new helper's active section is not set; call SetActiveSection with a section of
            // the returned document before appending to it.
            return new DocumentHelper(newDoc);
        }

        /// <summary>
        /// Prefixes every "Heading N" paragraph with a hierarchical number such as "1.2. ".
        /// Counters are kept per level, raising one resets the deeper levels, and the prefix joins
        /// the counters of this level and above. Headings styled Heading 1, 2, 2, 1, 2 get "1.",
        /// "1.1.", "1.2.", "2." and "2.1.". Running it again adds a second prefix in front of the
        /// first.
        /// </summary>
        public DocumentHelper AddNumberedPrefixesToHeadings()
        {
            List<Element> headings = documentModel?.GetChildElements(true, ElementType.Paragraph).ToList()!;
            Dictionary<int, int> headingCounters = new Dictionary<int, int>();

            foreach (var element in headings)
            {
                var heading = (Paragraph)element;
                var styleName = heading.ParagraphFormat?.Style?.Name;
                if (styleName != null && styleName.StartsWith("Heading ", StringComparison.OrdinalIgnoreCase))
                {
                    int nivo;
                    // Style names such as "Heading 2" are parsed after the fixed "Heading " part;
                    // names whose remainder isn't a number stay unnumbered.
                    if (int.TryParse(styleName.Substring("Heading ".Length), out nivo))
                    {
                        if (!headingCounters.ContainsKey(nivo))
                        {
                            headingCounters[nivo] = 0;
                        }

                        headingCounters[nivo]++;

                        // Deeper levels are reset to 0 up to the deepest level met so far, and a
                        // reset also creates a counter for a level that was never used.
                        for (int i = nivo + 1; i <= headingCounters.Keys.Max(); i++)
                        {
                            headingCounters[i] = 0;
                        }

                        // The counters are joined in the order their levels were first added, for
                        // every level not deeper than nivo; a skipped level has no counter until a
                        // reset adds one, so Heading 1 followed directly by Heading 3 gives
                        // "1.1.".
                        var prefix = string.Join(".", headingCounters.Where(kvp => kvp.Key <= nivo).Select(kvp => kvp.Value)) + ".";
                        // Loading text at Content.Start inserts the prefix before the existing
                        // heading text.
                        heading.Content.Start.LoadText(prefix + " ");
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Replaces the first top-level paragraph whose text contains marker, compared
        /// case-insensitively, with the given table and stops. The whole paragraph goes, including
        /// any other text in it, and the table takes the paragraph's horizontal alignment. Markers
        /// inside table cells and later matches are not touched, and the table is inserted as
        /// passed in, without cloning or importing.
        /// </summary>
        public DocumentHelper ReplaceTextWithTable(string marker, Table table)
        {
            foreach (var section in documentModel!.Sections)
            {
                for (int i = 0; i < section.Blocks.Count; i++)
                {
                    if (section.Blocks[i] is Paragraph paragraph)
                    {
                        if (paragraph.Content.ToString().Contains(marker, StringComparison.OrdinalIgnoreCase))
                        {
                            // Zamena teksta sa tabelom
                            var originalAlignment = paragraph.ParagraphFormat.Alignment;
                            // The paragraph is removed and the table put at the same index, so the
                            // table takes the marker's place in the block order.
                            section.Blocks.RemoveAt(i);
                            table.TableFormat.Alignment = originalAlignment;
                            section.Blocks.Insert(i, table);
                            return this;
                        }
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Returns the tableIndex-th table (1-based) within the chapterIndex-th Heading 1 chapter,
        /// or null when either is out of range. The walk goes through all elements deep, so tables
        /// nested in other tables count and headings inside table cells also start chapters; tables
        /// before the first Heading 1 are never matched.
        /// </summary>
        public DocumentTableProxy FindTableInChapter(int chapterIndex, int tableIndex)
        {
            int currentChapterIndexNumber = 0;
            bool inTargetChapter = false;
            int currentTableIndexNumber = 0;

            foreach (var element in documentModel!.GetChildElements(true))
            {
                if (element is Paragraph paragraph)
                {
                    if (paragraph.ParagraphFormat?.Style?.Name is null)
                    {
                        continue;
                    }

                    if (paragraph.ParagraphFormat.Style.Name.Equals("Heading 1", StringComparison.OrdinalIgnoreCase))
                    {
                        currentChapterIndexNumber++;
                        inTargetChapter = currentChapterIndexNumber == chapterIndex;
                        // Once a later chapter starts, the target chapter is over and the walk
                        // stops instead of scanning the rest of the document.
                        if (currentChapterIndexNumber > chapterIndex)
                        {
                            break;
                        }
                    }
                }

                if (inTargetChapter && element is Table table)
                {
                    currentTableIndexNumber++;
                    if (currentTableIndexNumber == tableIndex)
                    {
                        return new DocumentTableProxy(this, table);
                    }
                }
            }

            // null goes out through the null-forgiving operator, so callers must check for it
            // despite the non-nullable return type.
            return null!;
        }

        // ===================================================================================================

        public DocumentTableProxy AddTableToNewParagraph(Table table, string naslov = "", int alignment = 0)
        {

            // Appends a deep copy of table to the active section and returns a proxy for the copy,
            // so later edits to the passed table do not reach the document. A non-empty naslov
            // first adds a caption paragraph above the table. alignment is cast directly to
            // HorizontalAlignment, unlike SetParagraphAlignment, which maps 0 to 3 through a
            // switch.
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (table == null)
                throw new ArgumentNullException(nameof(table));

            // Only when the document has no sections is one created here; otherwise the existing
            // activeSection is used and must already be set.
            if (documentModel.Sections.Count == 0)
            {
                activeSection = new Section(documentModel);
                documentModel.Sections.Add(activeSection);
            }

            // Dodajte naslov tabele ako je prosleđen
            if (!string.IsNullOrEmpty(naslov))
            {
                // WriteLine ends the current last paragraph and leaves a new empty one, so the
                // caption gets a paragraph of its own, and WriteFormatted then writes naslov into
                // it with its Markdown-like markers parsed. A naslov starting with # becomes a
                // heading and leaves an empty paragraph last, which then receives the formatting
                // below.
                this.WriteLine();
                this.WriteFormatted(naslov);
                // The caption paragraph is found again as the last paragraph of the active
                // section, which is also the paragraph the two style calls below act on, so
                // nothing may be appended between these steps.
                var paragraph = activeSection.Blocks.OfType<Paragraph>().LastOrDefault();
                // Spacing is in points: 10 above the caption and 1 below it, keeping the caption
                // close to its table.
                paragraph!.ParagraphFormat.SpaceBefore = 10;
                paragraph.ParagraphFormat.SpaceAfter = 1;
                paragraph.CharacterFormatForParagraphMark.Italic = true;
                // The caption's formatting is saved as a style named naslov and applied back, and
                // that style is then made italic, so the caption text is italic through its style.
                this.SaveCurrentParagraphStyleAsNewStyle(naslov);
                this.ApplyStyleToCurrentParagraph(naslov);

                paragraph.ParagraphFormat.Style.CharacterFormat.Italic = true;
            }

            // Klonirajte tabelu kako biste osigurali da je nezavisna od eventualnih promena

            var clonedTable = table.Clone(true);

            // Dodajte tabelu u novi paragraf kao blok

            activeSection.Blocks.Add(clonedTable);
            // Poravnavanje tabele na osnovu prosleđene vrednosti
            var paragraphFormat = ((HorizontalAlignment)alignment);
            clonedTable.TableFormat.Alignment = paragraphFormat;

            // vraca tabelu kao odgovor jer moze biti potrebno menjati njene osobine
            return new DocumentTableProxy(this, clonedTable);
        }

        /// <summary>
        /// Appends a new paragraph with text to the active section, in the named style if the
        /// document has it and otherwise in the current style. Unlike AddRtfTextToNewParagraph it
        /// creates no section, so activeSection must be set. Null text throws
        /// ArgumentNullException, while an empty string adds an empty paragraph.
        /// </summary>
        public DocumentHelper AddTextToNewParagraph(string text, string? styleName = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (text == null)
                throw new ArgumentNullException(nameof(text));

            // Kreiranje novog paragrafa sa prosleđenim tekstom
            var paragraph = new Paragraph(documentModel);
            paragraph.Content.LoadText(text);

            // Ako je stil definisan, postavite ga; inače koristite trenutni stil
            if (!string.IsNullOrEmpty(styleName) && documentModel.Styles.Contains(styleName))
            {
                paragraph.ParagraphFormat.Style = (ParagraphStyle)documentModel.Styles[styleName];
            }
            else
            {
                paragraph.ParagraphFormat.Style = currentStyle!.GetParagraphStyle();
            }

            // Dodavanje paragrafa u aktivnu sekciju
            activeSection.Blocks.Add(paragraph);

            return this;
        }

        /// <summary>
        /// Loads rtfText as a separate RTF document and gathers the inlines of every paragraph in
        /// its first section into one new paragraph, so the source's paragraph breaks run together
        /// and its tables and other blocks are dropped. Null or empty input throws
        /// ArgumentNullException. The paragraph goes to the end of the last section, which becomes
        /// active, and a section is created when there is none.
        /// </summary>
        public DocumentHelper AddRtfTextToNewParagraph(string rtfText)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (string.IsNullOrEmpty(rtfText))
                throw new ArgumentNullException(nameof(rtfText));

            var paragraph = new Paragraph(documentModel);

            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(rtfText)))
            {
                var loadOptions = new RtfLoadOptions();
                var model = DocumentModel.Load(stream, loadOptions);

                foreach (var block in model.Sections[0].Blocks)
                {
                    if (block is Paragraph p)
                    {
                        foreach (var element in p.Inlines)
                        {
                            paragraph.Inlines.Add(element.Clone(true));
                        }
                    }
                }
            }

            // Dodavanje paragrafa u nove ili postojeće sekcije
            if (documentModel.Sections.Count == 0)
            {
                var section = new Section(documentModel);
                section.Blocks.Add(paragraph);
                documentModel.Sections.Add(section);
                activeSection = section;
            }
            else
            {
                documentModel.Sections[documentModel.Sections.Count - 1].Blocks.Add(paragraph);
                activeSection = documentModel.Sections[documentModel.Sections.Count - 1];
            }

            return this;
        }

        /// <summary>
        /// Loads an HTML string into a temporary document and imports each of its blocks, from
        /// every section, at the end of the active section, so one call can add several paragraphs
        /// and tables. Each imported table gets the same table style with the header row and banded
        /// row options added to whatever options it already had.
        /// </summary>
        public DocumentHelper AddHtmlToNewParagraph(string htmlContent)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var loadOptions = new HtmlLoadOptions();
            loadOptions.HtmlType = GemBox.Document.HtmlType.Html;
            loadOptions.InheritParagraphFormat = true;
            loadOptions.InheritCharacterFormat = true;

            // The bytes are produced with loadOptions.Encoding so the loader decodes the stream
            // with the same encoding it was written in.
            using (var stream = new MemoryStream(loadOptions.Encoding.GetBytes(htmlContent)))
            {
                var model = DocumentModel.Load(stream, loadOptions);
                // The table style is fetched once before the loop so every imported table shares
                // it.
                var tableStyle = DocumentTableProxy.VfpGridTable4Accent3Style(documentModel!, 10);
                foreach (var section in model.Sections)
                {
                    foreach (var block in section.Blocks)
                    {
                        // Import deep-copies the block so the copy belongs to this document rather
                        // than the temporary model.
                        var importedBlock = documentModel.Import(block, true);
                        activeSection.Blocks.Add(importedBlock);
                        // Ako imamo posla sa tabelom onda
                        if (importedBlock is Table table)
                        {
                            // Primeni stil tabele
                            table.TableFormat.Style = tableStyle;
                            // dodatni stilovi za header
                            table.TableFormat.StyleOptions |= TableStyleOptions.FirstRow;
                            // dodatni stilovi za banding redova
                            table.TableFormat.StyleOptions |= TableStyleOptions.BandedRows;
                        }
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Appends text as one run to the last paragraph of the active section. When the section
        /// has no paragraph yet, one is added and given the current style by name, which throws if
        /// that name isn't among the document's styles. Formatting flags only switch properties on;
        /// colors are parsed by System.Drawing.ColorConverter, so names such as "Red" and hex
        /// values such as "#FF0000" both work and an unknown value throws.
        /// </summary>
        public DocumentHelper Write(string text, bool bold = false, bool italic = false, bool underline = false, bool strikethrough = false, string? textColor = null, string? backgroundColor = null, string? fontName = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("DocumentModel is not initialized.");

            // Obtain the last paragraph from the document model
            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            // If there are no paragraphs, add a new one
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);

                SetParagraphStyle(currentStyle!.Name);
            }

            var run = new Run(documentModel, text);
            ApplyFormatting(run, bold, italic, underline, strikethrough, textColor, backgroundColor, fontName);

            paragraph.Inlines.Add(run);
            return this;
        }

        /// <summary>
        /// Appends a run like Write, then adds an empty paragraph that becomes the last one, so the
        /// next Write starts a new line. WriteLine("a") followed by Write("b") leaves "a" and "b"
        /// in consecutive paragraphs, and WriteLine() with no text only adds an empty run and
        /// starts the new paragraph. The new paragraph takes styleName if the document has it,
        /// otherwise the current style.
        /// </summary>
        public DocumentHelper WriteLine(string text = "", bool bold = false, bool italic = false, bool underline = false, bool strikethrough = false, string? textColor = null, string? backgroundColor = null, string? fontName = null, string? styleName = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("DocumentModel is not initialized.");

            // Obtain the last paragraph from the document model
            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            // If there are no paragraphs, add a new one
            if (paragraph == null)
            {
                // Unlike Write, a paragraph created here is not given the current style; only the
                // paragraph added below is.
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
            }

            var run = new Run(documentModel, text);
            ApplyFormatting(run, bold, italic, underline, strikethrough, textColor, backgroundColor, fontName);

            paragraph.Inlines.Add(run);

            // add new paragraph as new line
            var newParagraph = new Paragraph(documentModel);
            if (!string.IsNullOrEmpty(styleName) && documentModel.Styles.Contains(styleName))
            {
                newParagraph.ParagraphFormat.Style = (ParagraphStyle)documentModel.Styles[styleName];
            }
            else
            {
                newParagraph.ParagraphFormat.Style = (ParagraphStyle)GetCurrentStyle().GetParagraphStyle();
            }
            activeSection!.Blocks.Add(newParagraph);
            return this;
        }

        /// <summary>
        /// Newlines become spaces first, so the whole text is parsed as one line;
        /// WriteFormattedText handles multi-line input.
        /// </summary>
        public DocumentHelper WriteFormatted(string text)
        {
            if (documentModel == null)
                throw new InvalidOperationException("DocumentModel is not initialized.");

            text = text.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");

            // Obtain the last paragraph from the document model
            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            // If there are no paragraphs, add a new one
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
                SetParagraphStyle(currentStyle!.Name);
            }

            var runs = ParseMarkdown(text, documentModel);
            // ParseMarkdown may have added paragraphs (a heading and the empty one after it, or a
            // bullet item), so the last paragraph is read again and the runs land in the bullet
            // item rather than in the paragraph found above.
            paragraph = activeSection.Blocks.OfType<Paragraph>().Last();

            foreach (var run in runs)
            {
                paragraph.Inlines.Add(run);
            }

            return this;
        }

        /// <summary>
        /// Writes multi-line text by sending each non-blank line to WriteFormatted. Consecutive
        /// lines join the same paragraph with no separator, so "a\nb" gives one paragraph "ab",
        /// unless forceNewParagraph adds a WriteLine after each line. A blank line starts a new
        /// paragraph only when the last paragraph isn't already blank, so several blank lines in a
        /// row give a single break.
        /// </summary>
        public DocumentHelper WriteFormattedText(string text, bool forceNewParagraph = false)
        {
            if (documentModel == null)
                throw new InvalidOperationException("DocumentModel is not initialized.");

            // Obtain the last paragraph from the document model
            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            // If there are no paragraphs, add a new one
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
                SetParagraphStyle(currentStyle!.Name);
            }

            // CRLF is listed first so a Windows line ending counts as one break and not two.
            var lines = text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

            foreach (var line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    var last = activeSection.Blocks.OfType<Paragraph>().LastOrDefault();
                    if (last == null || !string.IsNullOrWhiteSpace(last!.Content.ToString()))
                        WriteLine();
                }
                else
                {
                    WriteFormatted(line);
                    if (forceNewParagraph)
                    {
                        var last = activeSection.Blocks.OfType<Paragraph>().LastOrDefault();
                        if (last == null || !string.IsNullOrWhiteSpace(last!.Content.ToString()))
                            WriteLine();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Handles one line of the Markdown-like syntax. Lines starting with 1 to 6 '#' become a
        /// heading paragraph and return no runs; lines starting with "- ", "  - " or "    - " add a
        /// bullet paragraph at list level 0, 1 or 2 and return its formatted runs; anything else
        /// returns runs for the caller to add to the current paragraph. "### Scope" gives Heading3
        /// with text "Scope", and "#Scope" is a heading too because the text after the '#' signs is
        /// only trimmed.
        /// </summary>
        private List<Run> ParseMarkdown(string text, DocumentModel documentModel)
        {
            var runs = new List<Run>();

            text = text.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");

            // Obrada za markdown zaglavlja
            if (text.StartsWith("#"))
            {
                int headingLevel = 0;
                // Counts the leading '#' signs; with seven or more the line falls through and is
                // parsed as plain text with its '#' signs kept.
                while (headingLevel < text.Length && text[headingLevel] == '#')
                {
                    headingLevel++;
                }
                if (headingLevel > 0 && headingLevel <= 6)
                {
                    string headingText = text.Substring(headingLevel).Trim();
                    var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();

                    // The last paragraph's style is kept before it may be replaced by the heading
                    // style, and it is reused for the paragraph added after the heading, so text
                    // written next continues in the style it had before.
                    ParagraphStyle? type = paragraph?.ParagraphFormat.Style;
                    if (paragraph != null && string.IsNullOrWhiteSpace(paragraph.Content.ToString()))
                    {
                        // An empty last paragraph is turned into the heading. One that holds text
                        // keeps it, and the heading is added after it.
                        paragraph.ParagraphFormat.Style = (ParagraphStyle)documentModel!.Styles.GetOrAdd((StyleTemplateType)((int)StyleTemplateType.Heading1 + (headingLevel - 1)));
                        paragraph.Content.LoadText(headingText);
                    }
                    else
                    {
                        var headingParagraph = new Paragraph(documentModel);
                        // When the section has no paragraph at all, Normal is used for the
                        // paragraph after the heading.
                        type ??= (ParagraphStyle)documentModel!.Styles.GetOrAdd(StyleTemplateType.Normal);

                        headingParagraph.ParagraphFormat.Style = (ParagraphStyle)documentModel.Styles.GetOrAdd((StyleTemplateType)((int)StyleTemplateType.Heading1 + (headingLevel - 1)));
                        headingParagraph.Content.LoadText(headingText);
                        activeSection.Blocks.Add(headingParagraph);


                    }

                    // An empty paragraph follows the heading in both cases, so later writes don't
                    // go into the heading itself.
                    var newParagraph = new Paragraph(documentModel);
                    if (type != null)
                    {
                        newParagraph.ParagraphFormat.Style = type;
                    }
                    activeSection.Blocks.Add(newParagraph);

                    return runs; // Vratimo prazan blok teksta jer je naslov već dodat
                }
            }

            // Obrada za markdown bulleted lists
            if (text.StartsWith("- ") || text.StartsWith("  - ") || text.StartsWith("    - "))
            {
                // The indent picks the level and how many leading characters to drop: "  - item"
                // is level 1 with 4 characters removed, "    - item" level 2 with 6, and "- item"
                // level 0 with 2.
                int listLevel = 0;
                if (text.StartsWith("  - "))
                {
                    listLevel = 1;
                    text = text.Substring(4).Trim();
                }
                else if (text.StartsWith("    - "))
                {
                    listLevel = 2;
                    text = text.Substring(6).Trim();
                }
                else
                {
                    text = text.Substring(2).Trim();
                }

                var listParagraph = new Paragraph(documentModel);
                // A new BulletDefault list style is created for every item line, and the item
                // paragraph is appended right here; WriteFormatted then adds the returned runs to
                // it as the last paragraph.
                var listStyle = new ListStyle(GemBox.Document.ListTemplateType.BulletDefault);
                listParagraph.ListFormat.Style = listStyle;
                listParagraph.ListFormat.ListLevelNumber = listLevel;

                activeSection.Blocks.Add(listParagraph);

                runs.AddRange(ParseLine(text, listParagraph, documentModel!));
                return runs;
            }

            runs.AddRange(ParseLine(text, null, documentModel!));

            return runs;
        }

        /// <summary>
        /// Splits a line into runs at formatting markers, each marker toggling a flag: *** bold and
        /// italic together, ** bold, exactly two underscores underline, ~~ strikethrough, ===
        /// yellow highlight, == red text, a backtick the Consolas font and a single * italic.
        /// Before each toggle the text gathered so far is closed as a run with the flags in force,
        /// so "a **b** c" gives "a " plain, "b" bold and " c" plain. A marker left open keeps its
        /// format to the end of the line, and toggle markers themselves never reach the output.
        /// </summary>
        private List<Run> ParseLine(string text, Paragraph? paragraph, DocumentModel documentModel)
        {
            var runs = new List<Run>();
            var currentText = new System.Text.StringBuilder();
            bool isBold = false;
            bool isItalic = false;
            bool isBoldItalic = false;
            bool isUnderline = false;
            bool isStrikethrough = false;
            bool isHighlighted = false;
            bool isMarked = false;
            bool isCode = false;

            for (int i = 0; i < text.Length; i++)
            {
                // Three-character markers are tested before their two-character prefixes, so "***"
                // is not read as "**" followed by "*", and "===" is not read as "==" followed by
                // "=".
                if (i + 2 < text.Length && text.Substring(i, 3) == "***")
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    isBoldItalic = !isBoldItalic;
                    // *** sets both bold and italic to its own toggle state, so it also switches
                    // off a bold opened with ** or an italic opened with *.
                    isBold = isItalic = isBoldItalic;
                    // Skips the rest of the marker; the loop's own increment then moves past its
                    // last character.
                    i += 2;
                }
                else if (i + 1 < text.Length && text.Substring(i, 2) == "**")
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    isBold = !isBold;
                    i++;
                }
                else if (i + 1 < text.Length && text.Substring(i, 2) == "__")
                {
                    // Counts the whole run of underscores; only exactly two toggle underline.
                    int underlineCount = 2;
                    while (i + underlineCount < text.Length && text[i + underlineCount] == '_')
                    {
                        underlineCount++;
                    }

                    if (underlineCount == 2)
                    {
                        if (currentText.Length > 0)
                        {
                            Run run = new Run(documentModel, currentText.ToString());
                            ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                                isHighlighted ? "#FF0000" : null,
                                isMarked ? "#FFFF00" : null,
                                isCode ? "Consolas" : null);
                            runs.Add(run);
                            currentText.Clear();
                        }
                        isUnderline = !isUnderline;
                        i++;
                    }
                    else
                    {
                        // Three or more underscores stay literal text and are skipped in one step:
                        // for "a___b" at i = 1 the count is 3, "___" is appended, i becomes 3 and
                        // the loop moves on to 'b'.
                        currentText.Append(text.Substring(i, underlineCount));
                        i += underlineCount - 1;
                    }
                }
                else if (i + 1 < text.Length && text.Substring(i, 2) == "~~")
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    isStrikethrough = !isStrikethrough;
                    i++;
                }
                else if (i + 2 < text.Length && text.Substring(i, 3) == "===")
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    isMarked = !isMarked;
                    i += 2;
                }
                else if (i + 1 < text.Length && text.Substring(i, 2) == "==")
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    // The flag named isHighlighted drives the font color (red), while isMarked
                    // drives the highlight color (yellow), as the ApplyFormatting arguments show.
                    isHighlighted = !isHighlighted;
                    i++;
                }
                else if (text[i] == '`')
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    // Text between a pair of backticks is set in Consolas, but markers inside it
                    // are still interpreted.
                    isCode = !isCode;
                }
                else if (text[i] == '*')
                {
                    if (currentText.Length > 0)
                    {
                        Run run = new Run(documentModel, currentText.ToString());
                        ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                            isHighlighted ? "#FF0000" : null,
                            isMarked ? "#FFFF00" : null,
                            isCode ? "Consolas" : null);
                        runs.Add(run);
                        currentText.Clear();
                    }
                    isItalic = !isItalic;
                }
                else
                {
                    currentText.Append(text[i]);
                }
            }

            // Flushes the text after the last marker, which has no closing marker to emit it.
            if (currentText.Length > 0)
            {
                Run run = new Run(documentModel, currentText.ToString());
                ApplyFormatting(run, isBold, isItalic, isUnderline, isStrikethrough,
                    isHighlighted ? "#FF0000" : null,
                    isMarked ? "#FFFF00" : null,
                    isCode ? "Consolas" : null);
                runs.Add(run);
            }

            return runs;
        }

        /// <summary>
        /// Only switches formatting on: a false flag or a null string leaves the run's existing
        /// value unchanged, so this can't clear bold or italic. Colors go through
        /// System.Drawing.ColorConverter and keep only red, green and blue, dropping alpha;
        /// fontSize is in points and -1 means unchanged.
        /// </summary>
        private void ApplyFormatting(Run run, bool bold, bool italic, bool underline, bool strikethrough, string? textColor, string? backgroundColor, string? fontName, int fontSize = -1)
        {
            if (bold)
                run.CharacterFormat.Bold = true;
            if (italic)
                run.CharacterFormat.Italic = true;
            if (underline)
                run.CharacterFormat.UnderlineStyle = UnderlineType.Single;
            if (strikethrough)
                run.CharacterFormat.Strikethrough = true;
            if (!string.IsNullOrEmpty(textColor))
            {
                var colorConverter = new System.Drawing.ColorConverter();
                var color = (System.Drawing.Color)colorConverter.ConvertFromString(textColor)!;
                run.CharacterFormat.FontColor = new GemBox.Document.Color(color.R, color.G, color.B);
            }
            if (!string.IsNullOrEmpty(backgroundColor))
            {
                var colorConverter = new System.Drawing.ColorConverter();
                var color = (System.Drawing.Color)colorConverter.ConvertFromString(backgroundColor)!;
                run.CharacterFormat.HighlightColor = new GemBox.Document.Color(color.R, color.G, color.B);
            }
            if (!string.IsNullOrEmpty(fontName))
            {
                run.CharacterFormat.FontName = fontName;
            }
            if (fontSize != -1)
            {
                run.CharacterFormat.Size = fontSize;
            }
        }

        /// <summary>
        /// Creates a table that is not yet in the document, sized as a percentage of the available
        /// width, for example 100 for full width. It is placed later through
        /// AddTableToNewParagraph, which inserts a copy, or ReplaceTextWithTable, which inserts it
        /// as is. All six table style options are passed with false to UpdateTableStyleOptions.
        /// </summary>
        public DocumentTableProxy CreateEmptyTable(int tableWidthPercentage = 100)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var table = new Table(documentModel);

            ParagraphStyle paragraphStyle = DocumentTableProxy.CreateTableNormalParagraphStyle(documentModel!, 10);

            // set preffered width
            table.TableFormat.PreferredWidth = new TableWidth(tableWidthPercentage, TableWidthUnit.Percentage);

            var proxy = new DocumentTableProxy(this, table);
            proxy.UpdateTableStyleOptions(false, "FirstRow, FirstColumn, BandedRows, LastRow, LastColumn, BandedColumns");
            return proxy;
        }

        /// <summary>
        /// Kreira novu tabelu na osnovu opisa koji dolazi iz MarkdownTableGen.prg
        /// </summary>
        public DocumentTableProxy CreateTableFromDescription(string tableDescription, int tableWidthPercentage = 90)
        {
            // Builds a table from a text description with one row per line and cells between '|'
            // characters, for example "| Name | Qty |". Blank lines are dropped, and text before
            // the first and after the last '|' is ignored. The table is returned through a proxy
            // and not added to the document. LastColumn is cleared from the grid style's options
            // before the table uses that style.
            var tableStyle = DocumentTableProxy.VfpGridTable4Accent3Style(documentModel!, 10);
            tableStyle.TableFormat.StyleOptions &= ~TableStyleOptions.LastColumn;
            var table = new Table(documentModel!);
            ParagraphStyle paragraphStyle = DocumentTableProxy.CreateTableNormalParagraphStyle(documentModel!, 10);

            // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles any line ending and
            // skips blank lines.
            string[] rows = tableDescription.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var row in rows)
            {
                var tableRow = new TableRow(documentModel!);
                // For "| A | B |" the split gives "", " A ", " B " and ""; Skip(1) drops the first
                // piece and the loop below stops before the last, leaving the cells "A" and "B".
                var cells = row.Trim().Split('|').Skip(1).Select(cell => cell.Trim()).ToArray();

                for (int i = 0; i < cells.Length - 1; i++)
                {
                    var cell = cells[i];
                    var tableCell = new TableCell(documentModel!);

                    // Check if the cell is marked as merged
                    if (cell.Contains("(merged"))
                    {
                        // A cell like "Total (merged 3 cells)" splits into "Total " and " 3 ", so
                        // the second part gives a column span of 3, and the marker is cut from the
                        // text further down, leaving "Total".
                        var parts = cell.Split(new string[] { "(merged", "cells)" }, StringSplitOptions.RemoveEmptyEntries);
                        // int.Parse throws FormatException when the text between "(merged" and
                        // "cells)" is not a whole number.
                        int columnSpan = int.Parse(parts[1].Trim());
                        tableCell.ColumnSpan = columnSpan;
                    }

                    // Cells whose text contains "cell " or "_cell_" in any case, or nothing at
                    // all, become an empty paragraph, so such placeholder text never reaches the
                    // table; other text containing those words is emptied the same way.
                    if (cell.Contains("cell ", StringComparison.OrdinalIgnoreCase) || cell.Contains("_cell_", StringComparison.OrdinalIgnoreCase) || cell.Trim() == "")
                    {
                        var emptyParagraph = new Paragraph(documentModel!, "")!;
                        emptyParagraph.ParagraphFormat.Style = paragraphStyle;
                        tableCell.Blocks.Add(emptyParagraph);

                    }

                    else
                    {
                        if (cell.Contains("(merged ", StringComparison.OrdinalIgnoreCase))
                        {
                            var mergeMarker = "(merged ";
                            var mergeIndex = cell.IndexOf(mergeMarker, StringComparison.OrdinalIgnoreCase);

                            // Remove the merge marker from the cell content
                            cell = cell.Substring(0, mergeIndex).Trim();

                            var paragraph = new Paragraph(documentModel!, cell);
                            paragraph.ParagraphFormat.Style = paragraphStyle;
                            tableCell.Blocks.Add(paragraph);
                        }
                        else
                        {
                            var paragraph = new Paragraph(documentModel!, cell);
                            paragraph.ParagraphFormat.Style = paragraphStyle;
                            tableCell.Blocks.Add(paragraph);
                        }
                    }

                    tableRow.Cells.Add(tableCell);
                }

                table.Rows.Add(tableRow);
            }

            table.TableFormat.Style = tableStyle;

            // set preffered width
            table.TableFormat.PreferredWidth = new TableWidth(tableWidthPercentage, TableWidthUnit.Percentage);

            var proxy = new DocumentTableProxy(this, table);
            proxy.UpdateTableStyleOptions(false, "FirstRow, FirstColumn, BandedRows, LastRow, LastColumn, BandedColumns");
            return proxy;
        }

        /// <summary>
        /// Creates a rowCount by columnCount grid where each cell holds one empty paragraph in the
        /// shared table paragraph style, so every cell has a paragraph to write into. Zero rows or
        /// columns give a table without cells. Like the other table factories, the table is not
        /// added to the document.
        /// </summary>
        public DocumentTableProxy CreateTableWithRowsAndColumns(int rowCount, int columnCount, int tableWidthPercentage = 100)
        {
            var table = new Table(documentModel!);
            var paragraphStyle = DocumentTableProxy.CreateTableNormalParagraphStyle(documentModel!, 10);

            // set preffered width
            table.TableFormat.PreferredWidth = new TableWidth(tableWidthPercentage, TableWidthUnit.Percentage);

            for (int i = 0; i < rowCount; i++)
            {
                var row = new TableRow(documentModel!);

                for (int j = 0; j < columnCount; j++)
                {
                    var cell = new TableCell(documentModel!);
                    var paragraph = new Paragraph(documentModel!, "")!;
                    paragraph.ParagraphFormat.Style = paragraphStyle;
                    cell.Blocks.Add(paragraph);

                    row.Cells.Add(cell);
                }

                table.Rows.Add(row);
            }

            var proxy = new DocumentTableProxy(this, table);
            proxy.UpdateTableStyleOptions(false, "FirstRow, FirstColumn, BandedRows, LastRow, LastColumn, BandedColumns");
            return proxy;
        }

        /// <summary>
        /// Loads the image from imagePath into an inline Picture; width and height are in points,
        /// and a value of 0 or less keeps the image's own size on that axis, so width 200 alone
        /// gives a picture 200 points wide at its original height. With addToNewParagraph the
        /// picture gets its own paragraph at the end of the last section, which becomes active;
        /// otherwise it joins the last paragraph of the active section.
        /// </summary>
        public DocumentHelper AddImage(string imagePath, double width = -1, double height = -1, bool addToNewParagraph = false)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (string.IsNullOrEmpty(imagePath))
                throw new ArgumentNullException(nameof(imagePath));

            // create picture with given width and height
            var picture = new Picture(documentModel!, imagePath);
            if (width > 0)
                picture.Layout = new InlineLayout(new GemBox.Document.Size(width, picture.Layout.Size.Height));
            if (height > 0)
                picture.Layout = new InlineLayout(new GemBox.Document.Size(picture.Layout.Size.Width, height));
            // When both sizes are given, this replaces the two single-axis layouts set above.
            if (width > 0 && height > 0)
                picture.Layout = new InlineLayout(new GemBox.Document.Size(width, height));

            if (addToNewParagraph)
            {
                // create paragraph
                var paragraph = new Paragraph(documentModel!);
                paragraph.Inlines.Add(picture);

                // add paragraph to last block
                if (documentModel!.Sections.Count == 0)
                {
                    var section = new Section(documentModel);
                    section.Blocks.Add(paragraph);
                    documentModel.Sections.Add(section);
                    activeSection = section;
                }
                else
                {
                    documentModel.Sections[documentModel.Sections.Count - 1].Blocks.Add(paragraph);
                    activeSection = documentModel.Sections[documentModel.Sections.Count - 1];
                }
            }
            else
            {
                // add paragraph to last block
                var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
                if (paragraph == null)
                {
                    paragraph = new Paragraph(documentModel!);
                    activeSection.Blocks.Add(paragraph);
                }
                // add picture to paragraph
                paragraph.Inlines.Add(picture);
            }

            return this;
        }

        /// <summary>
        /// Returns the 1-based page on which the chosen heading appears, or -1 when the number is
        /// out of range or the heading is on no page. GetPaginator lays out the whole document with
        /// fields updated, so each call costs a full pagination. Headings are found deep, including
        /// those in tables.
        /// </summary>
        public int GetPageNumberOfHeading(int headingNumber, int headingLevel = 1)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var headings = documentModel.GetChildElements(true)
                                        .OfType<Paragraph>()
                                        .Where(p => p.ParagraphFormat.Style != null &&
                                                    string.Equals(p.ParagraphFormat.Style.Name, $"Heading {headingLevel}", StringComparison.OrdinalIgnoreCase))
                                        .ToList();

            if (headingNumber <= 0 || headingNumber > headings.Count)
                return -1;

            var targetHeading = headings[headingNumber - 1];
            var paginator = documentModel.GetPaginator(new PaginatorOptions() { UpdateFields = true });

            int pageIndex = 0;
            foreach (var page in paginator.Pages)
            {
                var elementLayout = page.GetElementLayout(targetHeading);
                // The first page whose layout contains the heading decides the result.
                if (elementLayout != null)
                {
                    return pageIndex + 1;
                }
                pageIndex++;
            }

            return -1;
        }

        /// <summary>
        /// pageIndex is 0-based and checked against a fresh pagination, throwing
        /// ArgumentOutOfRangeException outside 0 to the page count minus 1. The image is rendered
        /// into memory and then written with File.WriteAllBytes, which replaces an existing file at
        /// outputPath.
        /// </summary>
        public DocumentHelper SavePageAsPng(int pageIndex, string outputPath)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var paginator = documentModel.GetPaginator(new PaginatorOptions() { UpdateFields = true });
            if (pageIndex < 0 || pageIndex >= paginator.Pages.Count)
                throw new ArgumentOutOfRangeException(nameof(pageIndex), "Page index is out of range.");

            using (var stream = new MemoryStream())
            {
                var opt = new ImageSaveOptions(ImageSaveFormat.Png) { PageNumber = pageIndex + 1 };
                documentModel.Save(stream, opt);

                System.IO.File.WriteAllBytes(outputPath, stream.ToArray());
            }

            return this;
        }

        /// <summary>
        /// Adds an optional heading paragraph and a TOC field at the end of the active section,
        /// then fills the field. The heading uses the document's "TOC Heading" style; when that is
        /// missing it is created from the heading paragraph itself after making its runs bold,
        /// underlined and 16 points. The order matters, because the formatting and style calls act
        /// on the last paragraph, which must be the one just added.
        /// </summary>
        public DocumentHelper AddTableOfContents(string tocHeading = "Sadržaj")
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // Optionally add a heading for the TOC
            if (!string.IsNullOrEmpty(tocHeading))
            {
                var tocParagraph = new Paragraph(documentModel, tocHeading);
                activeSection!.Blocks.Add(tocParagraph);

                // Create and apply a custom style for the TOC heading

                ParagraphStyle? tocStyle = null;
                if (documentModel.Styles.Contains("TOC Heading"))
                {
                    tocStyle = (ParagraphStyle)documentModel.Styles["TOC Heading"];
                }
                if (tocStyle == null)
                {
                    ApplyFormattingToCurrentParagraph(true, false, true, false, null, null, null, 16);
                    SaveCurrentParagraphStyleAsNewStyle("TOC Heading");
                    tocStyle = (ParagraphStyle)documentModel.Styles["TOC Heading"];
                }
                SetParagraphStyle(tocStyle!.Name);
            }
            // Create the TOC field
            var toc = new TableOfEntries(documentModel!, FieldType.TOC);
            activeSection!.Blocks.Add(toc);
            // UpdateTableOfContents acts on the first TOC in the document, which is this one only
            // if the document had none before.
            UpdateTableOfContents();
            return this;
        }

        /// <summary>
        /// First() throws InvalidOperationException when the document has no table of contents, and
        /// only the first one in document order is refreshed.
        /// </summary>
        public DocumentHelper UpdateTableOfContents()
        {
            // Pronalaženje postojećeg TOC polja
            var toc = (TableOfEntries)documentModel!.GetChildElements(true, ElementType.TableOfEntries).First();
            toc.Update();
            return this;
        }

        /// <summary>
        /// GetPaginator with UpdateFields lays out the document and updates field results on the
        /// way; the paginator itself is discarded.
        /// </summary>
        public DocumentHelper UpdateAllFields()
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // Pokreni proces paginacije koji će ažurirati polja
            documentModel.GetPaginator(new PaginatorOptions()
            {
                UpdateFields = true
            });
            return this;
        }

        /// <summary>
        /// Appends a paragraph to the active section's default footer, reusing that footer when
        /// there is one, so repeated calls stack lines in the same footer. AddPageNumber reuses the
        /// footer in the same way.
        /// </summary>
        public DocumentHelper AddFooter(string footerText)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // Provjeri da li već postoji footer za sekciju
            var footerCollection = activeSection!.HeadersFooters.FirstOrDefault(hf => hf.HeaderFooterType == HeaderFooterType.FooterDefault) ?? new HeaderFooter(documentModel, HeaderFooterType.FooterDefault);

            // Ubaci footer u sekciju
            var footerTextParagraph = new Paragraph(documentModel, footerText);
            footerCollection.Blocks.Add(footerTextParagraph);

            // Dodaj footer u kolekciju ako još nije dodat
            if (!activeSection.HeadersFooters.Contains(footerCollection))
                activeSection.HeadersFooters.Add(footerCollection);

            return this;
        }

        /// <summary>
        /// Creates a new default header on each call instead of looking for an existing one as
        /// AddFooter does.
        /// </summary>
        public DocumentHelper AddHeader(string headerText)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var header = new HeaderFooter(documentModel, HeaderFooterType.HeaderDefault);
            var headerTextParagraph = new Paragraph(documentModel, headerText);
            header.Blocks.Add(headerTextParagraph);
            activeSection!.HeadersFooters.Add(header);
            return this;
        }

        /// <summary>
        /// Adds a paragraph with the PAGE field, and optionally NUMPAGES, to the active section's
        /// default footer. The format is split at "{0}" and "{1}" and the pieces placed in order,
        /// PAGE after the first and NUMPAGES after the second: "Page {0} of {1}" becomes "Page ",
        /// PAGE, " of ", NUMPAGES and an empty run. The placeholders are positional, so "{1}/{0}"
        /// still puts PAGE first, text after a third placeholder is dropped, and a format without
        /// placeholders is followed by PAGE.
        /// </summary>
        public DocumentHelper AddPageNumber(int alignment = 1, string format = "- {0} -")
        {
            var pageNumberParagraph = new Paragraph(documentModel!);

            // Parse the format string

            string[] formatParts = format.Split(new[] { "{0}", "{1}" }, StringSplitOptions.None);
            if (formatParts.Length > 0)
                pageNumberParagraph.Inlines.Add(new Run(documentModel!, formatParts[0]));
            pageNumberParagraph.Inlines.Add(new Field(documentModel!, FieldType.Page));
            if (formatParts.Length > 1)
                pageNumberParagraph.Inlines.Add(new Run(documentModel!, formatParts[1]));
            if (formatParts.Length > 2)
            {
                pageNumberParagraph.Inlines.Add(new Field(documentModel!, FieldType.NumPages));
                if (formatParts.Length > 2)
                    pageNumberParagraph.Inlines.Add(new Run(documentModel!, formatParts[2]));
            }

            // Set paragraph alignment
            pageNumberParagraph.ParagraphFormat.Alignment = (HorizontalAlignment)alignment;

            // Add page number to footer

            var footerCollection = activeSection!.HeadersFooters.FirstOrDefault(hf => hf.HeaderFooterType == HeaderFooterType.FooterDefault) ?? new HeaderFooter(documentModel!, HeaderFooterType.FooterDefault);

            footerCollection.Blocks.Add(pageNumberParagraph);
            if (!activeSection.HeadersFooters.Contains(footerCollection))
                activeSection.HeadersFooters.Add(footerCollection);

            return this;
        }

        /// <summary>
        /// Replaces every match in each paragraph.
        /// </summary>
        public DocumentHelper FindAndReplaceText(string searchText, string replaceText)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            foreach (var element in documentModel.GetChildElements(true, ElementType.Paragraph))
            {
                // Uzimanje glave paragrafa
                Paragraph paragraphNode = (Paragraph)element;
                // Each paragraph is searched separately, so a match that would cross a paragraph
                // break is not found; paragraphs in table cells are included because the walk is
                // deep.
                foreach (var found in paragraphNode.Content.Find(searchText).Reverse().ToList())
                {
                    found.LoadText(replaceText);
                }
            }

            return this;
        }

        /// <summary>
        /// Adds a paragraph holding only the hyperlink; when sections exist it goes to the active
        /// section rather than the last one, and only a newly created section becomes active.
        /// </summary>
        public DocumentHelper AddHyperlink(string displayText, string url)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            // Kreiranje novog paragrafa za hyperlink
            var hyperlinkParagraph = new Paragraph(documentModel);

            // Kreiranje hyperlink objekta sa tekstom i URL-om
            var hyperlink = new Hyperlink(documentModel, displayText, url);

            // Dodavanje hyperlink-a u paragraf
            hyperlinkParagraph.Inlines.Add(hyperlink);

            // Dodavanje paragrafa u aktivnu sekciju ili novu sekciju
            if (documentModel.Sections.Count == 0)
            {
                var newSection = new Section(documentModel);
                newSection.Blocks.Add(hyperlinkParagraph);
                documentModel.Sections.Add(newSection);
                activeSection = newSection;
            }
            else
            {
                activeSection!.Blocks.Add(hyperlinkParagraph);
            }

            return this;
        }

        /// <summary>
        /// The page break sits in its own paragraph at the end of the active section, so what is
        /// written next starts on a new page. A section is created and made active only when the
        /// document has none.
        /// </summary>
        public DocumentHelper AddPageBreak()
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (documentModel.Sections.Count == 0)
            {
                activeSection = new Section(documentModel);
                documentModel.Sections.Add(activeSection);
            }

            var section = activeSection;
            var breakParagraph = new Paragraph(documentModel);
            breakParagraph.Inlines.Add(new SpecialCharacter(documentModel, SpecialCharacterType.PageBreak));
            section!.Blocks.Add(breakParagraph);

            return this;
        }

        public DocumentHelper SetMargins(double top, double bottom, double left, double right)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // 72 points per inch divided by 25.4 mm per inch gives about 2.83465, so 25 mm becomes
            // about 70.87 points. Only the active section's margins change.
            double mmToPoints = 2.83465; // 1 mm = 2.83465 points
            double topMargin = top * mmToPoints;
            double bottomMargin = bottom * mmToPoints;
            double leftMargin = left * mmToPoints;
            double rightMargin = right * mmToPoints;

            if (documentModel.Sections.Count == 0)
            {
                activeSection = new Section(documentModel);
                documentModel.Sections.Add(activeSection);
            }

            activeSection!.PageSetup.PageMargins.Top = topMargin;
            activeSection.PageSetup.PageMargins.Bottom = bottomMargin;
            activeSection.PageSetup.PageMargins.Left = leftMargin;
            activeSection.PageSetup.PageMargins.Right = rightMargin;

            return this;
        }

        /// <summary>
        /// Changes only the active section; the byte is cast to Orientation without a range check.
        /// </summary>
        public DocumentHelper SetOrientation(byte orientation)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            activeSection!.PageSetup.Orientation = (Orientation)orientation;

            return this;
        }

        /// <summary>
        /// The int is cast without the Enum.IsDefined check that CreateDocumentModel applies, and
        /// only the active section changes.
        /// </summary>
        public DocumentHelper SetPaperType(int paperType)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            activeSection!.PageSetup.PaperType = (PaperType)paperType;

            return this;
        }

        /// <summary>
        /// Sizes are in millimetres: 100 by 150 mm become about 283.47 by 425.20 points. Only the
        /// active section changes.
        /// </summary>
        public DocumentHelper SetPageSize(double widthMm, double heightMm)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            double mmToPoints = 2.83465; // 1 mm = 2.83465 points
            double width = widthMm * mmToPoints;
            double height = heightMm * mmToPoints;

            activeSection!.PageSetup.PageWidth = width;
            activeSection.PageSetup.PageHeight = height;

            return this;
        }

        /// <summary>
        /// The new section starts with the page setup of a freshly made Section rather than that of
        /// earlier sections, and it becomes the target of later appends.
        /// </summary>
        public DocumentHelper AddNewSection()
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var newSection = new Section(documentModel);
            documentModel.Sections.Add(newSection);
            activeSection = newSection;

            return this;
        }

        /// <summary>
        /// Replaces the active section's text columns with a new collection of the given count.
        /// </summary>
        public DocumentHelper SetColumns(int columns)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            activeSection!.PageSetup.TextColumns = new TextColumnCollection(columns);

            return this;
        }

        public int GetSectionCount()
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            return documentModel.Sections.Count;
        }

        /// <summary>
        /// 1-based; returns null for 0, negatives and numbers past the section count.
        /// </summary>
        public Section? GetSectionByNumber(int sectionNumber)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            if (sectionNumber <= 0 || sectionNumber > documentModel.Sections.Count)
                return null;

            return documentModel.Sections[sectionNumber - 1];
        }

        /// <summary>
        /// Applies the flags to every Run in the last paragraph of the active section; fields,
        /// hyperlinks and other inlines are skipped, and as in ApplyFormatting a false flag clears
        /// nothing. Throws when the section has no paragraph.
        /// </summary>
        public DocumentHelper ApplyFormattingToCurrentParagraph(bool bold = false, bool italic = false, bool underline = false, bool strikethrough = false, string? textColor = null, string? backgroundColor = null, string? fontName = null, int fontSize = -1)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            // Retrieve the last paragraph in the active section
            Paragraph? lastParagraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();

            if (lastParagraph == null)
                throw new InvalidOperationException("Nema trenutnog paragrafa za formatiranje.");

            // Apply formatting to each run in the paragraph
            foreach (var inline in lastParagraph.Inlines)
            {
                if (inline is Run run)
                {
                    ApplyFormatting(run, bold, italic, underline, strikethrough, textColor, backgroundColor, fontName, fontSize);
                }
            }

            return this;
        }

        public DocumentHelper SetParagraphAlignment(int alignment = 0)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // Retrieve the last paragraph in the active section
            Paragraph? lastParagraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();

            if (lastParagraph == null)
                throw new InvalidOperationException("Nema trenutnog paragrafa za poravnanje.");

            ParagraphFormat paragraphFormat = lastParagraph.ParagraphFormat;

            // Only 0 to 3 are accepted, mapped to left, center, right and justify; other values
            // throw.
            switch (alignment)
            {
                case 0:
                    paragraphFormat.Alignment = HorizontalAlignment.Left;
                    break;
                case 1:
                    paragraphFormat.Alignment = HorizontalAlignment.Center;
                    break;
                case 2:
                    paragraphFormat.Alignment = HorizontalAlignment.Right;
                    break;
                case 3:
                    paragraphFormat.Alignment = HorizontalAlignment.Justify;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(alignment), "Nevažeća vrednost za poravnanje.");
            }

            return this;
        }

        /// <summary>
        /// Registers a new paragraph style built from the last paragraph: its BaseStyle is that
        /// paragraph's style and its character format is a copy of the first run's format, or an
        /// empty format when there is no run. Direct paragraph formatting such as spacing is not
        /// copied. The style is not applied here; AddTableToNewParagraph calls
        /// ApplyStyleToCurrentParagraph for that.
        /// </summary>
        public ParagraphStyleProxy SaveCurrentParagraphStyleAsNewStyle(string styleName)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            if (activeSection == null)
                throw new InvalidOperationException("No active section.");

            // Obtain the last paragraph from the active section
            var lastParagraph = activeSection.Blocks.OfType<Paragraph>().LastOrDefault();

            if (lastParagraph == null)
                throw new InvalidOperationException("No active paragraph.");

            // Create a new ParagraphStyle based on the formatting of the last paragraph
            var newStyle = new ParagraphStyle(styleName)
            {
                Name = styleName,
                BaseStyle = lastParagraph.ParagraphFormat.Style,
                CharacterFormat = lastParagraph.Inlines.OfType<Run>().FirstOrDefault()?.CharacterFormat.Clone() ?? new CharacterFormat()
            };

            // Add the new style to the document styles
            documentModel!.Styles.Add(newStyle);

            return new ParagraphStyleProxy(this, newStyle);
        }

        /// <summary>
        /// čuva se stil za poslednji paragraf
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public ParagraphStyleProxy SaveCurrentParagraphStyleAsNewStyle2(string styleName)
        {
            // Unlike SaveCurrentParagraphStyleAsNewStyle, an existing style with the same name,
            // compared case-insensitively, is returned unchanged instead of adding another.
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph == null)
                throw new InvalidOperationException("Nema trenutnog paragrafa za snimanje stila.");

            // Proveri da li stil već postoji
            Style? existingStyle = documentModel!.Styles
                .Where(s => s.Name.Equals(styleName, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            // The existing style is cast to ParagraphStyle, so a character or table style with
            // that name makes the cast throw.
            if (existingStyle != null)
                return new ParagraphStyleProxy(this, (ParagraphStyle)existingStyle);

            // Klonirajte ParagraphFormat
            ParagraphFormat paragraphFormat = paragraph.ParagraphFormat.Clone();

            // Klonirajte ParagraphStyle od paragraph.ParagraphFormat.Style
            ParagraphStyle sourceStyle = paragraphFormat.Style!;
            // The copy is a sibling of the paragraph's style rather than derived from it: same
            // BaseStyle, a cloned character format and, below, a cloned paragraph format, so later
            // changes to the source style's own formats don't reach the copy. Direct formatting on
            // the paragraph is not included.
            ParagraphStyle cloneStyle = new ParagraphStyle(styleName) { BaseStyle = sourceStyle.BaseStyle, CharacterFormat = sourceStyle.CharacterFormat.Clone() };

            // Klonirajte Style od cloneStyle.ParagraphFormat
            ParagraphFormat cloneFormat = sourceStyle.ParagraphFormat!.Clone();

            // Postavi klonirani ParagraphFormat
            cloneStyle.ParagraphFormat = cloneFormat;

            // Kopija se dodaje u dokument; originalni stil ostaje
            documentModel.Styles.Add(cloneStyle);

            return new ParagraphStyleProxy(this, cloneStyle);
        }

        /// <summary>
        /// Alias of ApplyStyleToCurrentParagraph; Write, WriteFormatted, WriteFormattedText and
        /// AddTableOfContents call it to style a paragraph they have just added.
        /// </summary>
        public DocumentHelper SetParagraphStyle(string styleName)
        {
            return ApplyStyleToCurrentParagraph(styleName);
        }

        /// <summary>
        /// Returns a proxy for the named paragraph style, adding an empty one when it doesn't
        /// exist; an existing style of another kind makes the cast throw. The style is neither
        /// applied nor made current.
        /// </summary>
        public ParagraphStyleProxy CreateParagraphStyle(string styleName)
        {
            if (string.IsNullOrEmpty(styleName))
                throw new ArgumentNullException(nameof(styleName), "Style name cannot be null or empty.");

            DocumentModel document = GetDocument()!;

            ParagraphStyle paragraphStyle;
            if (document!.Styles.Contains(styleName))
            {
                // update existing 
                paragraphStyle = (ParagraphStyle)document.Styles[styleName];
                paragraphStyle.Name = styleName;
            }
            else
            {
                // create new
                paragraphStyle = new ParagraphStyle(styleName);
                document.Styles.Add(paragraphStyle);
            }
            return new ParagraphStyleProxy(this, paragraphStyle);
        }

        /// <summary>
        /// Both the last paragraph and the named style must exist; otherwise
        /// InvalidOperationException is thrown and nothing changes.
        /// </summary>
        public DocumentHelper ApplyStyleToCurrentParagraph(string styleName)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            // Dohvati poslednji paragraf u aktivnoj sekciji
            Paragraph? lastParagraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();

            if (lastParagraph == null)
                throw new InvalidOperationException("Nema trenutnog paragrafa za dodelu stila.");

            // Proveri da li stil postoji
            if (!documentModel.Styles.Contains(styleName))
                throw new InvalidOperationException($"Stil sa imenom '{styleName}' ne postoji.");

            // Primeni stil na poslednji paragraf
            lastParagraph.ParagraphFormat.Style = (ParagraphStyle)documentModel.Styles[styleName];

            return this;
        }

        public DocumentHelper SetCurrentStyle(ParagraphStyleProxy style)
        {
            currentStyle = style;
            return this;
        }

        /// <summary>
        /// Falls back to Normal, adding it when the document lacks it, so callers get a style even
        /// when none was set.
        /// </summary>
        public ParagraphStyleProxy GetCurrentStyle()
        {
            if (currentStyle == null)
            {
                ParagraphStyle paragraphStyle = (ParagraphStyle)documentModel!.Styles.GetOrAdd(StyleTemplateType.Normal);
                SetCurrentStyle(new ParagraphStyleProxy(this, paragraphStyle));
            }
            return currentStyle!;
        }

        /// <summary>
        /// Makes the named style current when it exists; otherwise creates it through
        /// ParagraphStyleProxy.CreateParagraphStyle when createIfNotExists is true, and otherwise
        /// falls back to the style named Normal.
        /// </summary>
        public DocumentHelper SetCurrentStyleByName(string styleName, bool createIfNotExists = false)
        {
            if (documentModel!.Styles.Contains(styleName))
            {
                ParagraphStyle paragraphStyle = (ParagraphStyle)documentModel.Styles[styleName];
                currentStyle = new ParagraphStyleProxy(this, paragraphStyle);
            }
            else if (createIfNotExists)
            {
                currentStyle = ParagraphStyleProxy.CreateParagraphStyle(this, styleName);
            }
            else
            {
                ParagraphStyle paragraphStyle = (ParagraphStyle)documentModel.Styles["Normal"];
                currentStyle = new ParagraphStyleProxy(this, paragraphStyle);
            }
            return this;
        }

        /// <summary>
        /// Clones the model, with all content when cloneDescendants is true, and wraps it in a new
        /// helper whose current style is Normal and whose active section is not set, so
        /// SetActiveSection must come before appending. The two helpers then work on separate
        /// models.
        /// </summary>
        public DocumentHelper CloneDocument(bool cloneDescendants = true)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            var newDocumentModel = documentModel.Clone(cloneDescendants);
            return new DocumentHelper(newDocumentModel);
        }

        /// <summary>
        /// Returns a JSON array of every "{{TABELA_...}}" marker in document order, duplicates
        /// included, for example ["{{TABELA_1}}"]. The pattern needs at least one character other
        /// than '}' after TABELA_, and matching is case-sensitive, unlike ReplaceTextWithTable. The
        /// walk is deep, so markers in table cells are listed, while ReplaceTextWithTable only
        /// looks at top-level paragraphs.
        /// </summary>
        public string FindTableMarkers()
        {
            if (documentModel == null)
                throw new InvalidOperationException("Dokument model nije inicijalizovan.");

            List<string> markers = new List<string>();
            var regex = new System.Text.RegularExpressions.Regex(@"\{\{TABELA_[^\}]+\}\}");

            foreach (var paragraphElement in documentModel.GetChildElements(true, ElementType.Paragraph))
            {
                Paragraph paragraphNode = (Paragraph)paragraphElement;
                var matches = regex.Matches(paragraphNode.Content.ToString());
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    markers.Add(match.Value);
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(markers);
        }

        /// <summary>
        /// Empties every match in each paragraph.
        /// </summary>
        public DocumentHelper DeleteTextInDocument(string text)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            foreach (var element in documentModel.GetChildElements(true, ElementType.Paragraph))
            {
                // Uzimanje glave paragrafa
                Paragraph paragraphNode = (Paragraph)element;
                // Each match is emptied in place; the paragraph stays even when nothing is left in
                // it, and matching is per paragraph as in FindAndReplaceText.
                foreach (var found in paragraphNode.Content.Find(text).Reverse().ToList())
                {
                    found.LoadText(string.Empty);
                }
            }

            return this;
        }

        /// <summary>
        /// Turns the first case-insensitive occurrence of searchText into a character position: the
        /// total Content string length of the top-level paragraphs before it plus the offset inside
        /// its own paragraph. With a first paragraph whose content string has 5 characters and a
        /// second containing "World", searching "or" gives 6 when before is true and 8 when false.
        /// Tables and nested paragraphs add nothing, as in InsertDocumentAtPosition and
        /// InsertTextAtPosition; no match throws.
        /// </summary>
        public int GetPositionByText(string searchText, bool before)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            if (string.IsNullOrEmpty(searchText))
                throw new ArgumentNullException(nameof(searchText));

            int currentPosition = 0;

            foreach (var section in documentModel.Sections)
            {
                foreach (var block in section.Blocks)
                {
                    if (block is Paragraph paragraph)
                    {
                        var paragraphText = paragraph.Content.ToString();
                        int index = paragraphText.IndexOf(searchText, StringComparison.OrdinalIgnoreCase);
                        if (index != -1)
                        {
                            return before ? currentPosition + index : currentPosition + index + searchText.Length;
                        }
                        currentPosition += paragraphText.Length;
                    }
                }
            }

            throw new InvalidOperationException("Text not found in document.");
        }

        /// <summary>
        /// Returns the start or end position of the chosen heading, counted like GetPositionByText.
        /// Headings are numbered deep, but the position walk covers only top-level paragraphs, so a
        /// heading inside a table is counted yet never reached, and InvalidOperationException is
        /// thrown.
        /// </summary>
        public int GetPositionByHeadingIndex(int headingIndex, bool before, int headingLevel = 1)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            var headings = documentModel.GetChildElements(true)
                                        .OfType<Paragraph>()
                                        .Where(p => p.ParagraphFormat.Style != null &&
                                                    string.Equals(p.ParagraphFormat.Style.Name, $"Heading {headingLevel}", StringComparison.OrdinalIgnoreCase))
                                        .ToList();

            if (headingIndex <= 0 || headingIndex > headings.Count)
                throw new ArgumentOutOfRangeException(nameof(headingIndex), "Heading index is out of range.");

            var targetHeading = headings[headingIndex - 1];

            int currentPosition = 0;
            foreach (var section in documentModel.Sections)
            {
                foreach (var block in section.Blocks)
                {
                    if (block is Paragraph paragraph)
                    {
                        if (paragraph == targetHeading)
                        {
                            return before ? currentPosition : currentPosition + paragraph.Content.ToString().Length;
                        }
                        currentPosition += paragraph.Content.ToString().Length;
                    }
                }
            }

            throw new InvalidOperationException("Heading not found in document.");
        }

        /// <summary>
        /// Returns the position just before or after a table, counted over top-level paragraphs and
        /// tables; unlike the other position methods it also adds the text length of each table
        /// passed. The proxy's table must be the very object of a top-level block in this document,
        /// or InvalidOperationException is thrown.
        /// </summary>
        public int GetPositionByTableProxy(DocumentTableProxy tableProxy, bool before)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            if (tableProxy == null)
                throw new ArgumentNullException(nameof(tableProxy));

            var tableModel = tableProxy.GetTable();

            int currentPosition = 0;

            foreach (var section in documentModel.Sections)
            {
                foreach (var block in section.Blocks)
                {
                    if (block is Paragraph paragraph)
                    {
                        currentPosition += paragraph.Content.ToString().Length;
                    }
                    else if (block is Table table)
                    {
                        if (table == tableModel)
                        {
                            return before ? currentPosition : currentPosition + table.Content.ToString().Length;
                        }
                        currentPosition += table.Content.ToString().Length;
                    }
                }
            }

            throw new InvalidOperationException("Table not found in document.");
        }

        /// <summary>
        /// Splits the top-level paragraph holding position into two and imports every block of the
        /// other helper's document between them. The first paragraph whose end reaches the position
        /// is split, so a position at a paragraph's end leaves an empty second half; for a first
        /// paragraph "abcdef" and position 2 the blocks go between "ab" and "cdef". The halves are
        /// rebuilt from plain text, so the split paragraph's style and character formatting are not
        /// kept, and a position past the end throws.
        /// </summary>
        public DocumentHelper InsertDocumentAtPosition(DocumentHelper insertHelper, int position)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            if (insertHelper == null || insertHelper.GetDocument() == null)
                throw new ArgumentNullException(nameof(insertHelper), "Insert document helper is not initialized.");

            var insertDocumentModel = insertHelper.GetDocument()!;

            int currentPosition = 0;

            foreach (var section in documentModel.Sections)
            {
                for (int i = 0; i < section.Blocks.Count; i++)
                {
                    var block = section.Blocks[i];
                    if (block is Paragraph paragraph)
                    {
                        var paragraphText = paragraph.Content.ToString();
                        if (currentPosition + paragraphText.Length >= position)
                        {
                            int insertIndex = position - currentPosition;
                            var paragraphBefore = new Paragraph(documentModel);
                            var paragraphAfter = new Paragraph(documentModel);
                            paragraphBefore.Content.LoadText(paragraphText.Substring(0, insertIndex));
                            paragraphAfter.Content.LoadText(paragraphText.Substring(insertIndex));

                            // Inserting the second half first and then the first half at the same
                            // index leaves the first half at i and the second at i + 1.
                            section.Blocks.RemoveAt(i);
                            section.Blocks.Insert(i, paragraphAfter);
                            section.Blocks.Insert(i, paragraphBefore);

                            foreach (var insertSection in insertDocumentModel.Sections)
                            {
                                foreach (var insertBlock in insertSection.Blocks)
                                {
                                    // Each imported block goes in at i + 1 and i then moves onto
                                    // it, keeping the inserted blocks in source order ahead of the
                                    // second half; the return right after keeps the outer loops
                                    // from continuing over the changed collection.
                                    var importedBlock = documentModel.Import(insertBlock, true);
                                    section.Blocks.Insert(i + 1, importedBlock);
                                    i++;
                                }
                            }

                            return this;
                        }
                        currentPosition += paragraphText.Length;
                    }
                }
            }

            throw new ArgumentOutOfRangeException(nameof(position), "Position is out of range.");
        }

        /// <summary>
        /// Works like InsertDocumentAtPosition but puts a single new paragraph holding text, with
        /// no style set, between the two plain-text halves.
        /// </summary>
        public DocumentHelper InsertTextAtPosition(string text, int position)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            int currentPosition = 0;

            foreach (var section in documentModel.Sections)
            {
                for (int i = 0; i < section.Blocks.Count; i++)
                {
                    var block = section.Blocks[i];
                    if (block is Paragraph paragraph)
                    {
                        var paragraphText = paragraph.Content.ToString();
                        if (currentPosition + paragraphText.Length >= position)
                        {
                            int insertIndex = position - currentPosition;
                            var paragraphBefore = new Paragraph(documentModel);
                            var paragraphAfter = new Paragraph(documentModel);
                            paragraphBefore.Content.LoadText(paragraphText.Substring(0, insertIndex));
                            paragraphAfter.Content.LoadText(paragraphText.Substring(insertIndex));

                            section.Blocks.RemoveAt(i);
                            section.Blocks.Insert(i, paragraphAfter);
                            section.Blocks.Insert(i, paragraphBefore);

                            var newParagraph = new Paragraph(documentModel, text);
                            section.Blocks.Insert(i + 1, newParagraph);

                            return this;
                        }
                        currentPosition += paragraphText.Length;
                    }
                }
            }

            throw new ArgumentOutOfRangeException(nameof(position), "Position is out of range.");
        }

        /// <summary>
        /// Adds a centered, bold, 50-point light-gray paragraph of watermarkText to the default
        /// header of every section, reusing a header that exists. The text is ordinary header
        /// content, and each call adds another paragraph.
        /// </summary>
        public DocumentHelper AddWatermark(string watermarkText)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model is not initialized.");

            foreach (var section in documentModel.Sections)
            {
                // The paragraph's format is replaced by a new one with zero spacing above and
                // below, so the header line takes no extra vertical space.
                var watermarkParagraph = new Paragraph(documentModel)
                {
                    ParagraphFormat = new ParagraphFormat
                    {
                        Alignment = HorizontalAlignment.Center,
                        SpaceAfter = 0,
                        SpaceBefore = 0
                    }
                };

                watermarkParagraph.Inlines.Add(new Run(documentModel, watermarkText)
                {
                    CharacterFormat = new CharacterFormat
                    {
                        Size = 50,
                        FontColor = new GemBox.Document.Color(192, 192, 192), // Light gray
                        Bold = true
                    }
                });

                var watermarkHeader = section.HeadersFooters.FirstOrDefault(hf => hf.HeaderFooterType == HeaderFooterType.HeaderDefault) ?? new HeaderFooter(documentModel, HeaderFooterType.HeaderDefault);

                watermarkHeader.Blocks.Add(watermarkParagraph);
                if (!section.HeadersFooters.Contains(watermarkHeader))
                    section.HeadersFooters.Add(watermarkHeader);
            }

            return this;
        }

        /// <summary>
        /// Hyphenation options belong to the whole document, not the active section, and
        /// HyphenateCaps is switched off on every call whatever enable is.
        /// </summary>
        public DocumentHelper SetAutoHyphenation(bool enable, int consecutiveHyphensLimit = 3)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            HyphenationOptions options = documentModel.HyphenationOptions;
            options.AutoHyphenation = enable;
            options.ConsecutiveHyphensLimit = consecutiveHyphensLimit; // Maximum number of consecutive hyphenated lines
            options.HyphenateCaps = false; // Ne hyphenate-uj reči sa svim velikim slovima

            return this;
        }

        /// <summary>
        /// Builds the argument text of a BARCODE field: value and type, then optional switches \h
        /// for height, \f and \b for colors, \t to show the label, and \q 3 for every QR code.
        /// Height is given in points and written in millimetres, so 72 becomes 25.4, appended with
        /// the current culture and possibly a comma as decimal separator. A value "12345" for
        /// CODE128 with height 72 and a label gives "12345 CODE128 \h 25.4 \t".
        /// </summary>
        private static Field CreateBarcodeField(DocumentModel document, string barcodeType, string barcodeValue, int? heightInPoints = null, string? foregroundColor = null, string? backgroundColor = null, bool showLabel = false)
        {
            var args = new System.Text.StringBuilder();
            args.Append(barcodeValue).Append(' ').Append(barcodeType);
            if (heightInPoints.HasValue)
                args.Append(@" \h ").Append(LengthUnitConverter.Convert(heightInPoints.Value, LengthUnit.Point, LengthUnit.Millimeter));
            if (foregroundColor != null)
                args.Append(@" \f ").Append(foregroundColor);
            if (backgroundColor != null)
                args.Append(@" \b ").Append(backgroundColor);
            if (showLabel)
                args.Append(@" \t");
            if (barcodeType == "QR")
                args.Append(@" \q 3");

            return new Field(document, FieldType.Barcode, args.ToString());
        }

        /// <summary>
        /// The barcode field joins the last paragraph of the active section, which is created if
        /// missing; the other Insert methods below follow the same pattern with their own type
        /// names and optional height and label.
        /// </summary>
        public DocumentHelper InsertQrCode(string barcodeValue)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
            }

            var field = CreateBarcodeField(documentModel, "QR", barcodeValue);
            paragraph.Inlines.Add(field);

            return this;
        }

        /// <summary>
        /// The value is passed as is; no length or digit check happens here.
        /// </summary>
        public DocumentHelper InsertEan13(string barcodeValue, bool showLabel = false, int? heightInPoints = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
            }

            var field = CreateBarcodeField(documentModel, "EAN13", barcodeValue, heightInPoints, showLabel: showLabel);
            paragraph.Inlines.Add(field);

            return this;
        }

        /// <summary>
        /// Same steps as InsertEan13 with the CODE128 type name.
        /// </summary>
        public DocumentHelper InsertCode128(string barcodeValue, bool showLabel = false, int? heightInPoints = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
            }

            var field = CreateBarcodeField(documentModel, "CODE128", barcodeValue, heightInPoints, showLabel: showLabel);
            paragraph.Inlines.Add(field);

            return this;
        }

        /// <summary>
        /// Same steps as InsertEan13 with the CODE39 type name.
        /// </summary>
        public DocumentHelper InsertCode39(string barcodeValue, bool showLabel = false, int? heightInPoints = null)
        {
            if (documentModel == null)
                throw new InvalidOperationException("Document model nije inicijalizovan.");

            var paragraph = activeSection!.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph == null)
            {
                paragraph = new Paragraph(documentModel);
                activeSection.Blocks.Add(paragraph);
            }

            var field = CreateBarcodeField(documentModel, "CODE39", barcodeValue, heightInPoints, showLabel: showLabel);
            paragraph.Inlines.Add(field);

            return this;
        }
    }
}
