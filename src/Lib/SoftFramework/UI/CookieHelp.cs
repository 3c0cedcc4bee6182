/*
 * Keeps named sets of key/value pairs in year-long cookies. CookieLogin merges new pairs into
 * whatever the named cookie already holds and writes the cookie back, and CookieLoad reads one key
 * from it. Both read the response cookie when this request has already set it, else the request
 * cookie, so a load after a login in the same request sees the new values. The stored value is the
 * pairs URL-encoded, joined as k=v&k=v, then Base64 of the UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Prisavia.Common.UI
{
    /// <summary>One value read from a log-in cookie; null when the cookie does not hold it.</summary>
    public class CookieUser
    {
        /// <summary>
        /// The key that was asked for, echoed back whether or not the cookie holds it.
        /// </summary>
        public string Key { get; set; }
        public string KeyValues { get; set; }
    }

    /// <summary>Log-in cookies: a cookie per name holding key/value pairs, kept for a year.</summary>
    public static class CookieHelp
    {
        /// <summary>
        /// Keeps only ASCII letters, digits and '-', so 'My Site_1' becomes 'MySite1'; names that
        /// differ only in other characters share one cookie.
        /// </summary>
        private static string CookieName(string name)
        {
            return Regex.Replace(name, "[^A-Za-z0-9-]", "");
        }

        private static Dictionary<string, string> Read(HttpCookie cookie)
        {
            var values = new Dictionary<string, string>();
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                return values;
            foreach (string pair in cookie.Value.Jiema64().Split('&'))
            {
                int i = pair.IndexOf('=');
                // A pair with no '=', or with '=' first, is skipped; a value may itself contain
                // '=' because only the first one splits; a later duplicate key overwrites an
                // earlier one.
                if (i > 0)
                    values[HttpUtility.UrlDecode(pair.Substring(0, i))] = HttpUtility.UrlDecode(pair.Substring(i + 1));
            }
            return values;
        }

        public static void CookieLogin(string name, string[] keys, string[] values)
        {
            var context = HttpContext.Current;
            string cookieName = CookieName(name);
            var current = Read(context.Response.Cookies.AllKeys.Contains(cookieName)
                ? context.Response.Cookies[cookieName] : context.Request.Cookies[cookieName]);
            // Keys and values are paired by index, so values must be at least as long as keys; a
            // key already in the cookie takes the new value.
            for (int i = 0; i < keys.Length; i++)
                current[keys[i]] = values[i];
            string text = string.Join("&", current.Select(p => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value)));
            var cookie = new HttpCookie(cookieName, text.Bianma64()) { Expires = DateTime.Now.AddYears(1), Path = "/" };
            context.Response.Cookies.Set(cookie);
        }

        public static CookieUser CookieLoad(string name, string key)
        {
            var context = HttpContext.Current;
            string cookieName = CookieName(name);
            var values = Read(context.Response.Cookies.AllKeys.Contains(cookieName)
                ? context.Response.Cookies[cookieName] : context.Request.Cookies[cookieName]);
            string value;
            // Always returns an object; KeyValues is null when the cookie or the key is absent.
            return new CookieUser { Key = key, KeyValues = values.TryGetValue(key, out value) ? value : null };
        }
    }
}
