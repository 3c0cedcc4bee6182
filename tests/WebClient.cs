/*
 * Drives the site the way a browser would. WebClient sends GET and POST requests through one
 * shared cookie container, and Page wraps each response's URI, status and HTML. A postback starts
 * from Page.Fields, which gathers what a browser would submit, overrides entries by control id
 * through Page.Name, adds the clicked button or __EVENTTARGET, and sends the result to
 * Page.Action. All parsing uses regular expressions over the raw HTML, and attributes are read
 * only in double quotes. Text, RowLink and Options read values back out of a returned page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

namespace WebView.Tests
{
    /// <summary>A small Web Forms client: gets pages, keeps cookies, posts a form back as a browser would.</summary>
    public class WebClient
    {
        public const string Site = "http://127.0.0.1:8080/";
        private readonly HttpClient _http;

        public WebClient()
        {
            Cookies = new CookieContainer();
            // The handler shares the Cookies container, so a login on this client keeps its
            // session for every later Get or Post. Redirects are followed, so a returned Page
            // describes the last response.
            _http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
        }

        public CookieContainer Cookies { get; private set; }

        public Page Get(string url)
        {
            return Read(_http.GetAsync(new Uri(new Uri(Site), url)).Result);
        }

        /// <summary>Posts the page's form: its fields as they stand, changed by values, and the control that posts.</summary>
        public Page Post(Page page, IDictionary<string, string> values = null, string button = null, string eventTarget = null)
        {
            var fields = page.Fields();
            // Keys of values are control ids that Name maps to form names, so TextBox1 can
            // overwrite a field named ctl00$ContentPlaceHolder1$TextBox1.
            foreach (var pair in values ?? new Dictionary<string, string>())
                fields[page.Name(pair.Key)] = pair.Value;
            // Fields skips submit inputs, so only the named button is posted with its value, as
            // with a click.
            if (button != null)
                fields[page.Name(button)] = page.ButtonValue(button);
            if (eventTarget != null)
                fields["__EVENTTARGET"] = page.Name(eventTarget);
            // Nulls are dropped here. They come from select options without a value attribute, or
            // from a caller that sets a field to null to leave it out.
            var content = new FormUrlEncodedContent(fields.Where(f => f.Value != null));
            return Read(_http.PostAsync(page.Action, content).Result);
        }

        /// <summary>Posts the page's form as multipart, with a file in the named file input.</summary>
        public Page PostFile(Page page, string fileInput, string fileName, byte[] file, string button)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in page.Fields())
                content.Add(new StringContent(field.Value ?? ""), field.Key);
            content.Add(new StringContent(page.ButtonValue(button)), page.Name(button));
            // Every file input found gets a part. Only the one named fileInput carries the bytes
            // and file name; the others are sent empty with an empty file name. The pattern needs
            // type="file" written directly before name.
            foreach (Match input in Regex.Matches(page.Html, "<input type=\"file\" name=\"([^\"]+)\""))
            {
                bool chosen = input.Groups[1].Value == fileInput;
                var part = new ByteArrayContent(chosen ? file : new byte[0]);
                part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
                    { Name = "\"" + input.Groups[1].Value + "\"", FileName = "\"" + (chosen ? fileName : "") + "\"" };
                content.Add(part);
            }
            return Read(_http.PostAsync(page.Action, content).Result);
        }

        private static Page Read(HttpResponseMessage response)
        {
            // The URI is taken from the request message rather than the original url, so relative
            // links and the form action resolve against the page that was actually returned.
            return new Page(response.RequestMessage.RequestUri, (int)response.StatusCode,
                response.Content.ReadAsStringAsync().Result);
        }
    }

    public class Page
    {
        public Page(Uri uri, int status, string html)
        {
            Uri = uri;
            Status = status;
            Html = html;
        }

        public Uri Uri { get; private set; }
        public int Status { get; private set; }
        public string Html { get; private set; }

        public Uri Action
        {
            get
            {
                // Uses the first form's action. HtmlDecode turns &amp; back into &, so
                // /Default.aspx?type=1&amp;x=... is posted as /Default.aspx?type=1&x=... relative
                // to the page URI.
                var m = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"");
                return new Uri(Uri, HttpUtility.HtmlDecode(m.Groups[1].Value));
            }
        }

        private static string Attr(string tag, string name)
        {
            // The leading whitespace keeps name from matching the end of a longer attribute such
            // as data-id. It returns null when the attribute is missing.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The form name of the control whose id ends with the given id.</summary>
        public string Name(string id)
        {
            // Ids starting with __ or containing $ are taken to be form names already.
            if (id.StartsWith("__") || id.Contains("$"))
                return id;
            foreach (Match m in Regex.Matches(Html, "<(input|select|textarea)[^>]*>"))
            {
                string tagId = Attr(m.Value, "id"), name = Attr(m.Value, "name");
                // The first input, select or textarea in document order wins. It matches on the
                // exact id, an id ending in _ plus the id (a naming-container prefix), the exact
                // name, or a name ending in $ plus the id. Other tags are never matched, and the
                // method throws when nothing matches.
                if (name != null && (tagId == id || (tagId ?? "").EndsWith("_" + id) || name == id || name.EndsWith("$" + id)))
                    return name;
            }
            throw new ArgumentException("No control " + id + " on " + Uri);
        }

        public string ButtonValue(string id)
        {
            var m = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(Name(id)) + "\"[^>]*>");
            // A button without a value attribute posts an empty string.
            return Attr(m.Value, "value") ?? "";
        }

        /// <summary>What a browser posts: hidden and text inputs, checked boxes, selected options, text areas.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = (Attr(m.Value, "type") ?? "text").ToLower(), name = Attr(m.Value, "name");
                // Unnamed inputs and inputs that are only posted when clicked or when a file is
                // chosen are left out.
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file")
                    continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked"))
                    continue;
                // A checked box without a value posts on. A later input with the same name
                // overwrites an earlier one.
                fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                var chosen = options.FirstOrDefault(o => o.Contains("selected=\"selected\""))
                    ?? (m.Groups[1].Value.Contains("size=") ? null : options.FirstOrDefault());
                if (name != null && chosen != null && !m.Groups[1].Value.Contains("multiple"))
                    fields[name] = Attr(chosen, "value");
            }
            foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                fields[Attr(m.Groups[1].Value, "name")] = HttpUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            return fields;
        }

        /// <summary>The text of the element with the id (ending with it).</summary>
        public string Text(string id)
        {
            // Takes the first element whose id equals the id or ends with _ plus the id, up to the
            // first closing tag of the same name.
            var m = Regex.Match(Html, "<(\\w+)[^>]*id=\"(?:[^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            // Inner tags become spaces before decoding and trimming. A missing element yields an
            // empty string.
            return HttpUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]+>", " ")).Trim();
        }

        /// <summary>The control a grid row's link posts back: the row holding the text, the link with the label.</summary>
        public string RowLink(string rowText, string linkText)
        {
            foreach (Match row in Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
            {
                if (!row.Value.Contains(rowText))
                    continue;
                // Takes the first __doPostBack argument, quoted with ' or &#39;, from a link whose
                // whole text equals linkText. The first row containing rowText that has such a
                // link wins; otherwise the method throws.
                var link = Regex.Match(row.Value, "__doPostBack\\((?:&#39;|')([^&']+)(?:&#39;|')[^>]*>" + Regex.Escape(linkText) + "</a>");
                if (link.Success)
                    return link.Groups[1].Value;
            }
            throw new ArgumentException("No link " + linkText + " in a row with " + rowText);
        }

        /// <summary>The options of a list: value and text.</summary>
        public List<KeyValuePair<string, string>> Options(string id)
        {
            var m = Regex.Match(Html, "<select[^>]*id=\"(?:[^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            // Options without a value attribute are skipped. A missing list gives an empty list.
            return Regex.Matches(m.Groups[1].Value, "<option[^>]*value=\"([^\"]*)\"[^>]*>(.*?)</option>", RegexOptions.Singleline)
                .Cast<Match>().Select(o => new KeyValuePair<string, string>(HttpUtility.HtmlDecode(o.Groups[1].Value),
                    HttpUtility.HtmlDecode(o.Groups[2].Value))).ToList();
        }
    }
}
