/*
 * Reads the mails the site sent from the SMTP sink's Maildir, so tests can make assertions about
 * them. Find polls the folder until some mail contains the given text. Before searching, each file
 * goes through Decode, so a search sees readable text even when the body was sent as base64 or
 * quoted-printable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SolmeMex.Tests
{
    /// <summary>The mails the site sent, as the SMTP sink stored them (a Maildir), with their bodies decoded.</summary>
    public static class Mailbox
    {
        /// <summary>
        /// SITE_MAILDIR overrides the folder; otherwise it lies five levels above the test
        /// binaries. Only the "new" subfolder is read, which is where Maildir puts unread
        /// deliveries.
        /// </summary>
        static string Dir => Path.Combine(Environment.GetEnvironmentVariable("SITE_MAILDIR") ?? Path.Combine(AppContext.BaseDirectory, "../../../../../.run/maildir"), "new");

        /// <summary>The mails that mention <paramref name="text"/>, waiting a few seconds for the first one.</summary>
        public static List<string> Find(string text)
        {
            var found = new List<string>();
            // Up to 20 reads, 250 ms apart, about 4.75 s in all. The loop stops at the first read
            // that matches anything, so mails arriving after that read are not returned, and a
            // search that should find nothing always waits the full time.
            for (int i = 0; i < 20 && found.Count == 0; i++)
            {
                if (i > 0) Thread.Sleep(250);
                found = Directory.Exists(Dir) ? Directory.GetFiles(Dir).Select(f => Decode(File.ReadAllText(f))).Where(m => m.Contains(text)).ToList() : found;
            }
            return found;
        }

        static string Decode(string mail)
        {
            // The headers end at the first blank line, and only LF line endings are searched for
            // here.
            int split = mail.IndexOf("\n\n", StringComparison.Ordinal);
            string head = mail.Substring(0, split), body = mail.Substring(split + 2);
            // For quoted-printable, soft line breaks are removed and each =XX becomes a char
            // holding that byte. The chars are then turned back into bytes and read as UTF-8, so
            // =C3=A9 yields one character rather than two.
            if (Regex.IsMatch(head, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
            else if (Regex.IsMatch(head, "Content-Transfer-Encoding: quoted-printable", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Regex.Replace(body.Replace("=\r\n", "").Replace("=\n", ""), "=([0-9A-F]{2})",
                    m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString()).Select(c => (byte)c).ToArray());
            // The headers are kept, so tests can also check the To: and Subject: lines.
            return head + "\n\n" + body;
        }
    }
}
