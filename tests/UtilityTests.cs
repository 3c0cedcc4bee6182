/*
 * Checks the sample and utility pages through WebClient. Each test opens a new client and gets a
 * page, sometimes posts its form back by naming a button or fields, and then asserts on the
 * returned HTML or on an element's text. The versions test first logs in through LoginTests.LogIn
 * on the same client, so the cookies it stores carry the session into the later requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Sample and utility pages.</summary>
    public class UtilityTests
    {
        [Fact]
        public void VersionsListThePrisaviaAndWebViewAssembliesAndFilterByName()
        {
            var client = new WebClient();
            LoginTests.LogIn(client);
            var page = client.Get("login/DllVersion.aspx");
            var grid = page.Text("sgvDll");
            Assert.Contains("Prisavia.Common.dll", grid);
            // Runs of whitespace are folded to one space, so the assembly name and its version,
            // which sit in separate grid cells, read as one string.
            Assert.Contains("WebView.dll 1.0.0.0", Regex.Replace(grid, "\\s+", " "));
            Assert.DoesNotContain("Npgsql", grid);
            Assert.Equal("1.0.0.2", page.Text("lblVersion"));

            // Filtering with a lowercase name is expected to still list the mixed-case WebView
            // assembly while the other assemblies drop out.
            var filtered = client.Post(page, new Dictionary<string, string> { { "txbName", "webview" } }, "btnView").Text("sgvDll");
            Assert.Contains("WebView.dll", filtered);
            Assert.DoesNotContain("Prisavia", filtered);
        }

        [Fact]
        public void BarcodeShowsCode39Bars()
        {
            var client = new WebClient();
            var page = client.Get("WebForm5.aspx");
            var html = client.Post(page, button: "ButtonA1").Html;
            // Each bar or gap is a div with a fixed 30px height. Width and colour are joined into
            // strings such as 2#000, where 2 and 6 pixels are narrow and wide, black is a bar and
            // white is a gap.
            var widths = Regex.Matches(html, "width:(\\d+)px;height:30px;background:(#\\w+)").Cast<Match>()
                .Select(m => m.Groups[1].Value + m.Groups[2].Value).ToList();
            // start character * is n w n n w n w n n (bar first), then a narrow gap; 12 characters of 10 elements
            Assert.Equal(new[] { "2#000", "6#fff", "2#000", "2#fff", "6#000", "2#fff", "6#000", "2#fff", "2#000", "2#fff" }, widths.Take(10));
            // 1 is w n n w n n n n w
            Assert.Equal(new[] { "6#000", "2#fff", "2#000", "6#fff", "2#000", "2#fff", "2#000", "2#fff", "6#000" }, widths.Skip(10).Take(9));
            // The ten digits of the caption plus the start and stop characters make 12 characters,
            // and 12 times 10 gives 120 elements.
            Assert.Equal(120, widths.Count);
            Assert.Contains("<div style=\"text-align:center\">1231231232</div>", html);
        }

        [Fact]
        public void DialogPagesOpenAndCloseTheFloatingDialog()
        {
            var client = new WebClient();
            var six = client.Get("WebForm6.aspx");
            Assert.Contains("id=\"from1\"", six.Html);
            // Posting Button1 is expected to emit the script that opens WebForm5 in a 750 by 500
            // floating dialog.
            Assert.Contains("ShowFloatDiv(\"WebForm5.aspx\", 750, 500);", client.Post(six, button: "Button1").Html);

            // The child page calls update and CloseFloatDiv on its parent, so the host page
            // checked next must define both of them and also replaces __doPostBack.
            Assert.Contains("parent.update(); parent.CloseFloatDiv();", client.Get("Touch/test/WebForm3.aspx").Html);

            var host = client.Get("WebForm7.aspx").Html;
            Assert.Contains("function CloseFloatDiv()", host);
            Assert.Contains("function update()", host);
            Assert.Contains("__doPostBack = function", host);
        }

        [Fact]
        public void UserLoginKeysOpenTheKeyboardForTheirBoxes()
        {
            var page = new WebClient().Get("login/UserLogin.aspx");
            Assert.Contains("function ShowKeyboard(id)", page.Html);
            // Each key image must open the keyboard for its matching box. Client ids carry the
            // master page prefix, and the quotes appear as &#39; entities.
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_imgKey1\"[^>]*onclick=\"ShowKeyboard\\(&#39;ctl00_ContentPlaceHolder1_UserCode&#39;\\); return false;\"", page.Html);
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_imgKey2\"[^>]*onclick=\"ShowKeyboard\\(&#39;ctl00_ContentPlaceHolder1_PassWord&#39;\\); return false;\"", page.Html);
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_imgKey3\"[^>]*onclick=\"ShowKeyboard\\(&#39;ctl00_ContentPlaceHolder1_txtValidateCode&#39;\\); return false;\"", page.Html);
        }

        [Fact]
        public void PlainPagesRender()
        {
            var client = new WebClient();
            // These pages are only checked to answer with status 200.
            foreach (var url in new[] { "Touch/TouchScreenIndex.aspx", "login/testtree.aspx", "Touch/test/WebForm88.aspx", "ShowUnSupport.aspx", "Content/Frame/DialogProxy.aspx" })
                Assert.Equal(200, client.Get(url).Status);
        }

        [Fact]
        public void FormsPostBackToTheRawUrl()
        {
            var client = new WebClient();
            var page = client.Get("Default.aspx?type=1&x=%E4%B8%AD");
            // The form action repeats the requested path and query, with the & written as &amp;
            // inside the attribute.
            Assert.Contains("action=\"/Default.aspx?type=1&amp;x=%E4%B8%AD\"", page.Html);
            var posted = client.Post(page, new Dictionary<string, string> { { "TextBox1", "a" } }, "Button1");
            // Page.Action decodes the action attribute, so the postback goes to the same query and
            // the percent-encoded value stays unchanged.
            Assert.Equal("/Default.aspx?type=1&x=%E4%B8%AD", posted.Uri.PathAndQuery);
            Assert.Equal("YQ==", posted.Text("Label1"));
        }
    }
}
