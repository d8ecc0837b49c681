using System.Collections.Generic;
using System.Net.Mail;
using System.Net;
using System.Linq;
using Entities.Mail;
using System.IO;
using System.Net.Mime;
using System;

namespace SendMailApi.MailUtility
{
    public static class SendMailLib
    {
        /// <summary>
        /// Handles sending emails with configurable SMTP settings and optional attachments.
        /// </summary>
        /// <param name="pEmailDTO">Email parameters including credentials and message details.</param>
        public static void SendEmail(EmailDTO pEmailDTO)
        {
            // Collects the attachment streams so they can be disposed together at the end.
            List<Stream> streamsList = new();
            using MailMessage mail = new();
            using SmtpClient smtpClientService = new(pEmailDTO.smtpClient);

            mail.From = new MailAddress(pEmailDTO.senderEmail);

            // Handle file attachments
            if (pEmailDTO.attachmentList != null && pEmailDTO.attachmentList.Count > 0)
            {
                ProcessAttachments(pEmailDTO, streamsList, mail);
            }

            // Configure email properties
            mail.Subject = pEmailDTO.subject;
            mail.IsBodyHtml = pEmailDTO.isBodyHTML;
            mail.Body = pEmailDTO.body;

            // Optionally append an email signature if provided
            if (!string.IsNullOrEmpty(pEmailDTO.signature))
            {
                // An HTML body needs <br> tags; plain newlines do not render there.
                mail.Body += pEmailDTO.isBodyHTML ? "<br><br>" : "\n\n";
                mail.Body += pEmailDTO.signature;
            }

            smtpClientService.Port = pEmailDTO.port;
            // Credentials are set even when username and password are empty.
            smtpClientService.Credentials = new NetworkCredential(pEmailDTO.username, pEmailDTO.password);
            smtpClientService.EnableSsl = pEmailDTO.isSSL;

            if (pEmailDTO.BCC != null && pEmailDTO.BCC.Count > 0)
            {
                foreach (var address in pEmailDTO.BCC)
                {
                    mail.Bcc.Add(address);
                }
            }

            if (pEmailDTO.replyTo != null && pEmailDTO.replyTo.Count > 0)
            {
                foreach (var address in pEmailDTO.replyTo)
                {
                    mail.ReplyToList.Add(address);
                }
            }

            if (pEmailDTO.sendAsCC)
            {
                foreach (string address in pEmailDTO.receptionsList)
                {
                    mail.To.Add(address);
                }
                // All recipients share one message and one send; despite the flag's name, they go
                // in To, not CC.
                smtpClientService.Send(mail);
            }
            else
            {
                foreach (string address in pEmailDTO.receptionsList)
                {
                    // Each recipient gets a separate send of the same message object, so To is
                    // cleared first; without it the addresses would build up and later recipients
                    // would see earlier ones. Bcc and reply-to entries stay on every copy.
                    mail.To.Clear();
                    mail.To.Add(address);
                    smtpClientService.Send(mail);
                }
            }

            // Disposal runs here after every send has returned; if a send throws, the using
            // declarations still dispose the message, its attachments with their streams, and the
            // client.
            DisposeObjects(streamsList, mail);
        }

        /// <summary>
        /// Clean up resources including attachments and streams.
        /// </summary>
        /// <param name="streamsList">List of streams to dispose.</param>
        /// <param name="mail">MailMessage containing attachments to dispose.</param>
        private static void DisposeObjects(List<Stream> streamsList, MailMessage mail)
        {
            if (mail.Attachments != null && mail.Attachments.Count > 0)
            {
                // Dispose attachments in the mail message
                foreach (var attachment in mail.Attachments)
                {
                    attachment.Dispose(); // Make sure to dispose each attachment properly
                }
            }

            // Dispose streams
            if (streamsList != null)
            {
                foreach (var stream in streamsList)
                {
                    stream.Dispose(); // Dispose each stream
                }
            }
        }

        /// <summary>
        /// Iterates through the list of attachments and processes each one based on its type.
        /// </summary>
        /// <param name="pEmailDTO">The email data transfer object containing the list of attachments.</param>
        /// <param name="streamsList">The list of streams to be pushed.</param>
        /// <param name="mail">The email message object to push the attachments.</param>
        private static void ProcessAttachments(EmailDTO pEmailDTO, List<Stream> streamsList, MailMessage mail)
        {
            foreach (var attachment in pEmailDTO.attachmentList)
            {
                switch (attachment.Type)
                {
                    case AttachmentType.PDF:
                        ProcessPDFAttachment(streamsList, mail, attachment);
                        break;
                    case AttachmentType.Image:
                        ProcessImageAttachment(streamsList, mail, attachment);
                        break;
                    // Unknown attachment types are dropped.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// add pdf attachment to the mail services
        /// </summary>
        /// <param name="streamsList">to add a memory stream to be disposed</param>
        /// <param name="mail">mail message to attach files</param>
        /// <param name="attachment">to process file attachment</param>
        private static void ProcessPDFAttachment(List<Stream> streamsList, MailMessage mail, AttachmentDTO attachment)
        {

            // Repeats the caller's type check, so the method can be called with any attachment.
            if (attachment.Type == AttachmentType.PDF)
            {
                // Data must be base64 text; anything else makes FromBase64String throw before any
                // mail is sent, and the streams already created are not disposed.
                byte[] bytesContent = Convert.FromBase64String(attachment.Data);
                // The stream is kept in the list so it can be disposed after sending, since the
                // attachment reads from it lazily during Send.
                streamsList.Add(new MemoryStream(bytesContent));

                if (!attachment.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                    attachment.FileName += ".pdf";

                var addAttachment = new System.Net.Mail.Attachment(streamsList.Last(), attachment.FileName, MediaTypeNames.Application.Pdf);

                mail.Attachments.Add(addAttachment);
            }
        }

        /// <summary>
        /// add image attachment to the mail services, with the image media type its extension names
        /// </summary>
        /// <param name="streamsList">to add a memory stream to be disposed</param>
        /// <param name="mail">mail message to attach files</param>
        /// <param name="attachment">to process file attachment</param>
        private static void ProcessImageAttachment(List<Stream> streamsList, MailMessage mail, AttachmentDTO attachment)
        {
            byte[] bytesContent = Convert.FromBase64String(attachment.Data);
            streamsList.Add(new MemoryStream(bytesContent));

            string extension = Path.GetExtension(attachment.FileName).TrimStart('.').ToLowerInvariant();
            string mediaType = "image/" + (extension == "jpg" ? "jpeg" : extension);

            mail.Attachments.Add(new System.Net.Mail.Attachment(streamsList.Last(), attachment.FileName, mediaType));
        }
    }
}
