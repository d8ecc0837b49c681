using GemBox.Document;

namespace csExportDocx
{
    /// <summary>
    /// Wraps one paragraph style of the helper's document.
    /// </summary>
    public class ParagraphStyleProxy
    {
        private readonly DocumentHelper helper;
        private readonly ParagraphStyle style;

        public ParagraphStyleProxy(DocumentHelper _helper, ParagraphStyle _style)
        {
            helper = _helper;
            style = _style;
        }

        public ParagraphStyle GetParagraphStyle()
        {
            return style;
        }

        public string Name => style.Name;

        /// <summary>
        /// The document's style of that name, added when it is missing.
        /// </summary>
        public static ParagraphStyleProxy CreateParagraphStyle(DocumentHelper helper, string name)
        {
            return helper.CreateParagraphStyle(name);
        }
    }
}
