namespace Entities.Mail
{
    public enum AttachmentType
    {
        pdf,
        txt,
        Image,
        PDF = pdf
    }

    /// <summary>
    /// Attachment carried with a mail; Type limits file kinds to pdf, txt or Image.
    /// </summary>
    public class AttachmentDTO
    {
        public string Data { get; set; }

        public string FileName { get; set; }

        public AttachmentType Type { get; set; }
    }
}
