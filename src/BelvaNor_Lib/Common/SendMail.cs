using System.Net;
using System.Net.Mail;

namespace Common
{
    public static class SendMail
    {
        /// <summary>Sends an HTML mail through the SMTP server; attachment is a file path, or "" for none.</summary>
        public static void SendSMTPEmail_English(string from, string to, string subject, string body, string smtpServer, string userName, string password,
            int port, string domain, bool enableSsl, bool useDefaultCredentials, string attachment)
        {
            using (var message = new MailMessage(from, to, subject, body) { IsBodyHtml = true })
            using (var client = new SmtpClient(smtpServer, port) { EnableSsl = enableSsl, UseDefaultCredentials = useDefaultCredentials })
            {
                if (!string.IsNullOrEmpty(attachment)) message.Attachments.Add(new Attachment(attachment));
                if (!useDefaultCredentials && !string.IsNullOrEmpty(userName)) client.Credentials = new NetworkCredential(userName, password, domain);
                client.Send(message);
            }
        }
    }
}
