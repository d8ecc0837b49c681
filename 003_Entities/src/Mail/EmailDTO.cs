/*
 * Carries one outgoing mail as plain settable properties: the SMTP server, port, login and SSL
 * flag, the sender, the recipient, BCC and reply-to lists, subject, body with its HTML flag,
 * signature and attachments. Nothing here checks or defaults a value, so a list that is never set
 * stays null.
 */
using System.Collections.Generic;

namespace Entities.Mail
{
    /// <summary>
    /// One mail to send: SMTP server, sender, recipients, content and attachments.
    /// </summary>
    public class EmailDTO
    {
        public string smtpClient { get; set; }

        public int port { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        public bool isSSL { get; set; }

        public string senderEmail { get; set; }

        public List<string> receptionsList { get; set; }

        public bool sendAsCC { get; set; }

        public List<string> BCC { get; set; }

        public List<string> replyTo { get; set; }

        public string subject { get; set; }

        public string body { get; set; }

        public bool isBodyHTML { get; set; }

        public string signature { get; set; }

        public List<AttachmentDTO> attachmentList { get; set; }
    }
}
