using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Encryption
    {
        /// <summary>One-way SHA-256 of the text, Base64: what Customer.Password stores.</summary>
        public static string Encrypt(string plainText)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(plainText)));
        }
    }
}
