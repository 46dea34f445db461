using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Encryption
    {
        /// <summary>The PBKDF2 salt; the user's own salt (the security stamp) comes within the text.</summary>
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("SolmeMex.Customer.Password");

        /// <summary>One-way PBKDF2 (HMAC-SHA-256, 10,000 rounds) of the text, Base64: what Customer.Password stores.</summary>
        public static string Encrypt(string plainText)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(plainText), Salt, 10000, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
    }
}
