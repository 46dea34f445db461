using System.Net;
using System.Net.Mail;
using System.Text;

namespace Common
{
    public static class SendMail
    {
        /// <summary>Sends an HTML mail through the SMTP server; attachment is a file path, or "" for none.</summary>
        public static void SendSMTPEmail_English(string from, string to, string subject, string body, string smtpServer, string userName, string password,
            int port, string domain, bool enableSsl, bool useDefaultCredentials, string attachment)
        {
            // UTF-8 makes Mono send the body in base64, in short lines: an HTML body is often one long line, which SMTP servers refuse
            using (var message = new MailMessage(from, to, subject, body) { IsBodyHtml = true, BodyEncoding = Encoding.UTF8 })
            // UseDefaultCredentials stays false: Mono's SmtpClient throws when it is set to true (there are no Windows credentials here)
            using (var client = new SmtpClient(smtpServer, port) { EnableSsl = enableSsl })
            {
                if (!string.IsNullOrEmpty(attachment)) message.Attachments.Add(new Attachment(attachment));
                if (!useDefaultCredentials && !string.IsNullOrEmpty(userName)) client.Credentials = new NetworkCredential(userName, password, domain);
                client.Send(message);
            }
        }
    }
}
