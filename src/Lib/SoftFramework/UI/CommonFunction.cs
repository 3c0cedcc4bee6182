using System;
using System.Security.Cryptography;
using System.Text;

namespace Prisavia.Common.UI
{
    public static class CommonFunction
    {
        /// <summary>Base64 of the text's UTF-8 bytes.</summary>
        public static string Bianma64(this string text)
        {
            return text == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>The text whose UTF-8 bytes the Base64 string holds; throws FormatException on other text.</summary>
        public static string Jiema64(this string base64)
        {
            return string.IsNullOrEmpty(base64) ? base64 : Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>The hash every stored password is kept as: SHA-256 of its UTF-8, in lower-case hex.</summary>
        public static string ShaText(string text)
        {
            using (var sha = SHA256.Create())
            {
                var builder = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")))
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
