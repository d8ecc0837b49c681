namespace Entities.Mail
{
    public enum AttachmentType
    {
        pdf,
        txt
    }

    /// <summary>
    /// Attachment carried with a mail; Type limits file kinds to pdf or txt.
    /// </summary>
    public class AttachmentDTO
    {
        public string Data { get; set; }

        public string FileName { get; set; }

        public AttachmentType Type { get; set; }
    }
}
