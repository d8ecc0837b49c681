/*
 * Sends real mail through SendMailLib.SendEmail to a local SMTP server and inspects the raw
 * messages that arrive. SmtpServer is shared by the class's tests through IClassFixture. It picks
 * a free loopback port, starts python3's aiosmtpd with the Mailbox handler writing into a maildir,
 * and waits until the port accepts connections. TakeMessages reads and deletes what has been
 * delivered, so each test sees only its own messages. Mail builds an EmailDTO with two recipients,
 * a BCC, a reply-to address, an HTML body, a signature and four attachments of different types.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Entities.Mail;
using SendMailApi.MailUtility;

/// <summary>
/// A real SMTP server on this machine (Debian's python3-aiosmtpd) keeping what it receives in a maildir.
/// </summary>
public sealed class SmtpServer : IDisposable
{
    public readonly int Port;
    public readonly string Maildir = Directory.CreateTempSubdirectory("maildir").FullName;
    private readonly Process process;

    public SmtpServer()
    {
        // Port 0 makes the OS choose a free port, which is read back and then released for
        // aiosmtpd.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Only the unique path is kept; the folder is left for the Mailbox handler to create.
        Directory.Delete(Maildir);
        process = Process.Start("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {Maildir}");
        // Up to 100 connection attempts 100 ms apart, about 10 seconds. The constructor returns on
        // the first successful connect.
        for (var i = 0; i < 100; i++)
        {
            try { using var probe = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("SMTP server did not start");
    }

    public string[] TakeMessages()
    {
        // Messages appear in the maildir's new subfolder once delivered.
        var files = Directory.GetFiles(Path.Combine(Maildir, "new"));
        var texts = files.Select(File.ReadAllText).ToArray();
        foreach (var f in files) File.Delete(f);
        return texts;
    }

    public void Dispose()
    {
        // The process is killed and awaited before the maildir is deleted.
        process.Kill();
        process.WaitForExit();
        Directory.Delete(Maildir, true);
    }
}

public class SendMailTests : IClassFixture<SmtpServer>
{
    private readonly SmtpServer server;

    public SendMailTests(SmtpServer server) => this.server = server;

    /// <summary>
    /// The empty username and password go straight to the local server. The txt attachment carries
    /// empty Data and is expected to be left out of the message.
    /// </summary>
    private EmailDTO Mail(bool sendAsCC) => new EmailDTO
    {
        smtpClient = "127.0.0.1",
        port = server.Port,
        username = "",
        password = "",
        senderEmail = "posiljalac@example.com",
        receptionsList = new List<string> { "prvi@example.com", "drugi@example.com" },
        sendAsCC = sendAsCC,
        BCC = new List<string> { "skriveni@example.com" },
        replyTo = new List<string> { "odgovor@example.com" },
        subject = "Racun",
        body = "<b>Telo poruke</b>",
        isBodyHTML = true,
        signature = "Potpis",
        attachmentList = new List<AttachmentDTO>
        {
            new AttachmentDTO { Type = AttachmentType.pdf, FileName = "racun", Data = Convert.ToBase64String("%PDF-1.4 racun"u8.ToArray()) },
            new AttachmentDTO { Type = AttachmentType.PDF, FileName = "report.PDF", Data = Convert.ToBase64String("%PDF-1.4 report"u8.ToArray()) },
            new AttachmentDTO { Type = AttachmentType.Image, FileName = "logo.png", Data = Convert.ToBase64String(Png) },
            new AttachmentDTO { Type = AttachmentType.txt, FileName = "beleska.txt", Data = "" }
        }
    };

    /// <summary>
    /// The cast keeps the low byte, so i = 40 gives 280, stored as 24.
    /// </summary>
    private static readonly byte[] Png = Enumerable.Range(0, 200).Select(i => (byte)(i * 7)).ToArray();

    /// <summary>The decoded body of the message part whose headers hold the given text.</summary>
    private static byte[] PartBytes(string message, string header)
    {
        // Splitting on "\n--" cuts the message at MIME boundary lines. The first piece whose text
        // contains the header is taken as that attachment's part.
        var part = message.Split("\n--")
                          .First(p => p.Contains(header));
        // The part body starts after the blank line that ends its headers. Line breaks are
        // stripped so the base64 decodes in one piece.
        var body = part[(part.IndexOf("\n\n") + 2)..].Replace("\r", "").Replace("\n", "");
        return Convert.FromBase64String(body);
    }

    [Fact]
    public void SendsOneMessagePerRecipient()
    {
        SendMailLib.SendEmail(Mail(false));
        // false sorts before true, so the message without "To: drugi" comes first and messages[0]
        // is the one for prvi.
        var messages = server.TakeMessages().OrderBy(m => m.Contains("To: drugi")).ToArray();
        Assert.Equal(2, messages.Length);
        Assert.Contains("To: prvi@example.com", messages[0]);
        Assert.DoesNotContain("drugi@example.com", messages[0]);
        Assert.Contains("To: drugi@example.com", messages[1]);
        foreach (var m in messages)
        {
            Assert.Contains("From: posiljalac@example.com", m);
            Assert.Contains("Subject: Racun", m);
            Assert.Contains("Reply-To: odgovor@example.com", m);
            // The BCC address must not appear as a header. The check looks for it in the X-RcptTo
            // line that aiosmtpd's Mailbox handler adds from the envelope recipients.
            Assert.Contains("skriveni@example.com", m.Split("\n").First(l => l.StartsWith("X-RcptTo:")));
            Assert.Contains("text/html", m);
            Assert.Contains("<b>Telo poruke</b>", m);
            Assert.Contains("Potpis", m);
            // The attachment named "racun" with type pdf is expected to gain a .pdf extension.
            Assert.Contains("application/pdf; name=racun.pdf", m);
            Assert.Contains(Convert.ToBase64String("%PDF-1.4 racun"u8.ToArray()), m);
            // The trailing "\n" shows that report.PDF keeps its name exactly, with no extra
            // extension added.
            Assert.Contains("application/pdf; name=report.PDF\n", m);
            // The PNG part is decoded and compared byte for byte with what was sent.
            Assert.Equal(Png, PartBytes(m, "image/png; name=logo.png"));
            Assert.DoesNotContain("beleska.txt", m);
        }
    }

    [Fact]
    public void SendsOneMessageToAllWithSendAsCC()
    {
        var mail = Mail(true);
        mail.isBodyHTML = false;
        // A null attachment list must be accepted.
        mail.attachmentList = null;
        SendMailLib.SendEmail(mail);
        var message = Assert.Single(server.TakeMessages());
        // With sendAsCC one message goes out, with both recipients on the same To line.
        Assert.Contains("To: prvi@example.com, drugi@example.com", message);
        Assert.Contains("text/plain", message);
    }
}
