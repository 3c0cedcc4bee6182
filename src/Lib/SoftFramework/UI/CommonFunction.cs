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
    
        // Code 39: each character is 5 bars and 4 spaces, bar first; w is wide, n narrow
        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *$/+%";
        private static readonly string[] Code39Patterns =
        {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw", "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn",
            "wnnnnwnnw", "nnwnnwnnw", "wnwnnwnnn", "nnnnwwnnw", "wnnnwwnnn", "nnwnwwnnn", "nnnnnwwnw", "wnnnnwwnn", "nnwnnwwnn", "nnnnwwwnn",
            "wnnnnnnww", "nnwnnnnww", "wnwnnnnwn", "nnnnwnnww", "wnnnwnnwn", "nnwnwnnwn", "nnnnnnwww", "wnnnnnwwn", "nnwnnnwwn", "nnnnwnwwn",
            "wwnnnnnnw", "nwwnnnnnw", "wwwnnnnnn", "nwnnwnnnw", "wwnnwnnnn", "nwwnwnnnn", "nwnnnnwnw", "wwnnnnwnn", "nwwnnnwnn", "nwnnwnwnn",
            "nwnwnwnnn", "nwnwnnnwn", "nwnnnwnwn", "nnnwnwnwn"
        };

        /// <summary>
        /// The Code 39 barcode of the text as HTML bars: narrow bars barWidth pixels wide, wide ones three times that,
        /// height pixels high, framed by the start / stop character; the text below when showText.
        /// </summary>
        public static string GetCode39(string text, int barWidth, int height, bool showText)
        {
            var html = new StringBuilder("<div class=\"code39\"><div style=\"white-space:nowrap;font-size:0\">");
            foreach (char c in "*" + text.ToUpperInvariant() + "*")
            {
                int index = Code39Chars.IndexOf(c);
                if (index < 0)
                    throw new ArgumentException("Code 39 has no character " + c);
                string pattern = Code39Patterns[index] + "n";
                for (int i = 0; i < pattern.Length; i++)
                    html.AppendFormat("<span style=\"display:inline-block;width:{0}px;height:{1}px;background:{2}\"></span>",
                        (pattern[i] == 'w' ? 3 : 1) * barWidth, height, i % 2 == 0 ? "#000" : "#fff");
            }
            html.Append("</div>");
            if (showText)
                html.Append("<div style=\"text-align:center\">" + System.Web.HttpUtility.HtmlEncode(text) + "</div>");
            return html.Append("</div>").ToString();
        }
    }
}
