using System;
using System.Configuration;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Common
{
    public static class GeneralUtilities
    {
        public static string AppSettings(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>Whether the file name ends with an image extension the back office stores (.jpg, .jpeg, .png, .gif, .bmp).</summary>
        public static bool IsImageFile(string fileName)
        {
            // Case-insensitive; a name with no extension gives "" and so false. fileName must not
            // be null.
            return new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(System.IO.Path.GetExtension(fileName).ToLowerInvariant());
        }

        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // null when no installed encoder has the format.
            return ImageCodecInfo.GetImageEncoders().FirstOrDefault(codec => codec.FormatID == format.Guid);
        }

        /// <summary>A "{0:c}" amount without the culture's currency symbol (the order's currency code follows it).</summary>
        public static string CurrencyReplacer(string formattedAmount)
        {
            // Uses the current culture's symbol, so the amount must have been formatted under the
            // same culture.
            return formattedAmount.Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, "").Trim();
        }

        /// <summary>The short order number shown to customers, taken from the order's Guid.</summary>
        public static string GetGuidToUInt32(Guid guid)
        {
            // Only the first four bytes count: a value from 0 to 4,294,967,295, up to ten digits.
            return BitConverter.ToUInt32(guid.ToByteArray(), 0).ToString();
        }

        /// <summary>The name as a URL segment: letters and digits, words joined by "-".</summary>
        public static string GetUniqueName(string name)
        {
            // Example: "Red Shoes & Bags!" gives "red-shoes-bags"; null gives "".
            return Regex.Replace((name ?? "").ToLowerInvariant(), @"[^\p{L}\p{Nd}]+", "-").Trim('-');
        }
    }
}
