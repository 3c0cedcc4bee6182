using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;

namespace Prisavia.Common.UI
{
    /// <summary>
    /// Pinyin initials and Wubi 86 codes of Chinese text, read from the Rime dictionaries whose paths
    /// appSettings PinyinDict and WubiDict give. Characters not in a dictionary pass through.
    /// </summary>
    public static class PingYinWbCode
    {
        private static Dictionary<char, string> _pinyin;
        private static Dictionary<char, string> _wubi;

        private static Dictionary<char, string> Load(string setting, bool byWeight)
        {
            var codes = new Dictionary<char, string>();
            var weights = new Dictionary<char, double>();
            bool body = false;
            foreach (string line in File.ReadLines(ConfigurationManager.AppSettings[setting], Encoding.UTF8))
            {
                if (!body)
                {
                    body = line == "...";
                    continue;
                }
                string[] fields = line.Split('\t');
                if (fields.Length < 2 || fields[0].Length != 1 || fields[1].Length == 0)
                    continue;
                char c = fields[0][0];
                double weight = 100;
                if (byWeight && fields.Length > 2 && fields[2].EndsWith("%"))
                    double.TryParse(fields[2].TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out weight);
                double old;
                if (!weights.TryGetValue(c, out old) || weight > old)
                {
                    weights[c] = weight;
                    codes[c] = fields[1];
                }
            }
            return codes;
        }

        private static string Initials(string text, Dictionary<char, string> codes)
        {
            var builder = new StringBuilder();
            foreach (char c in text)
            {
                string code;
                builder.Append(codes.TryGetValue(c, out code) ? char.ToUpperInvariant(code[0]) : c);
            }
            return builder.ToString();
        }

        /// <summary>The first letter of each character's most used pinyin reading; upper case when asked.</summary>
        public static string GetPY(string text, bool upper)
        {
            if (_pinyin == null)
                _pinyin = Load("PinyinDict", true);
            string result = Initials(text, _pinyin);
            return upper ? result.ToUpperInvariant() : result.ToLowerInvariant();
        }

        /// <summary>The first letter of each character's Wubi 86 code, upper case.</summary>
        public static string GetWBCode(string text)
        {
            if (_wubi == null)
                _wubi = Load("WubiDict", false);
            return Initials(text, _wubi);
        }
    }
}
