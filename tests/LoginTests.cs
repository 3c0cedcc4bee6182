/*
 * Drives the log-in pages through a WebClient against the seeded unit and checks the HTML they
 * return. TypeUser opens the admin log-in with the unit id and posts the user code back, so the
 * form fills in name, department and role. LogIn then posts the password on that page, and Admin
 * wraps both so other test classes start from a logged-in client. The tests cover the entry
 * redirect, the id encoding tool, refusal without a usable unit id, and both good and bad log-ins.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Entry and admin log-in.</summary>
    public class LoginTests
    {
        /// <summary>
        /// The entry test asserts that the encoding tool on Default.aspx?type=1 turns the typed
        /// unit code into exactly this value, so the two must change together.
        /// </summary>
        public const string UnitId = "NTI4MjAwMDAwMQ=="; // Base64 of 5282000001

        /// <summary>Opens the admin log-in of the seeded unit and types a user code.</summary>
        public static Page TypeUser(WebClient client, string code)
        {
            var page = client.Get("login/AdminLogin.aspx?id=" + UnitId);
            // Posting with the user code box as event target, and no button, makes the page react
            // to the typed code; the returned page already lists the user's department and role,
            // as the admin test checks.
            return client.Post(page, new Dictionary<string, string> { { "UserCode", code } }, eventTarget: "UserCode");
        }

        /// <summary>Logs in as admin / 123 and returns the page that opens.</summary>
        public static Page LogIn(WebClient client)
        {
            var page = TypeUser(client, "admin");
            // The password is posted on the page TypeUser returned, so the department and role
            // chosen there go along with it.
            return client.Post(page, new Dictionary<string, string> { { "PassWord", "123" } }, "btnEnter");
        }

        /// <summary>A client logged in as admin.</summary>
        public static WebClient Admin()
        {
            var client = new WebClient();
            // The returned Index page is dropped; the client carries the logged-in state into its
            // later requests.
            LogIn(client);
            return client;
        }

        [Fact]
        public void EntrySendsToAdminLoginWithIdAndEncodesTypedText()
        {
            var client = new WebClient();
            var page = client.Get("Default.aspx?id=" + UnitId);
            // The entry page with an id ends on the admin log-in with the same id, and the unit's
            // name shows on it.
            Assert.EndsWith("login/AdminLogin.aspx?id=" + UnitId, page.Uri.PathAndQuery);
            Assert.Contains("示例医院", page.Html);

            // Default.aspx with type=1 is a small tool: typing 5282000001 and pressing Button1
            // shows UnitId in Label1.
            var tool = client.Get("Default.aspx?type=1");
            tool = client.Post(tool, new Dictionary<string, string> { { "TextBox1", "5282000001" } }, "Button1");
            Assert.Equal(UnitId, tool.Text("Label1"));
        }

        [Fact]
        public void AdminLoginNeedsAKnownUnitCode()
        {
            // A missing id, a value that is not Base64 and an empty id all give the same prompt to
            // set the unit code.
            Assert.Contains("请设置单位编码！", new WebClient().Get("login/AdminLogin.aspx").Html);
            Assert.Contains("请设置单位编码！", new WebClient().Get("login/AdminLogin.aspx?id=not*base64").Html);
            Assert.Contains("请设置单位编码！", new WebClient().Get("login/AdminLogin.aspx?id=").Html);

            // the unit is remembered in the cookie: a later visit without id shows the form
            var client = new WebClient();
            client.Get("login/AdminLogin.aspx?id=" + UnitId);
            var again = client.Get("login/AdminLogin.aspx");
            Assert.DoesNotContain("请设置单位编码！", again.Html);
            // The unit drop-down is looked up by its posted field name and comes preselected with
            // the remembered code.
            Assert.Equal("5282000001", again.Fields()[again.Name("ddlHos")]);
        }

        [Fact]
        public void AdminLogsInAndOpensIndex()
        {
            var client = new WebClient();
            var page = TypeUser(client, "admin");
            Assert.Contains("管理员", page.Html);
            Assert.Equal("信息科", page.Options("ddlDept").Single().Value);
            Assert.Equal("超级管理员", page.Options("ddlRole").Single().Value);

            // The wrong password 124 gives an alert on a page that can still be posted again.
            var wrong = client.Post(page, new Dictionary<string, string> { { "PassWord", "124" } }, "btnEnter");
            Assert.Contains("alert('密码错误，请重新输入');", wrong.Html);

            // The retry posts from the failed page, so a wrong attempt does not block a later good
            // one; the result is Index.aspx with the unit, user, department and subsystem names in
            // its labels.
            var index = client.Post(wrong, new Dictionary<string, string> { { "PassWord", "123" } }, "btnEnter");
            Assert.EndsWith("/Index.aspx", index.Uri.AbsolutePath);
            Assert.Equal("示例医院", index.Text("lblHosCodeNm"));
            Assert.Equal("管理员", index.Text("lblStaffNm"));
            Assert.Equal("信息科", index.Text("lblDeptNm"));
            Assert.Equal("示例管理平台", index.Text("lblSubSys"));
        }

        [Fact]
        public void UnknownUserHasNoDepartmentOrRole()
        {
            var client = new WebClient();
            var page = TypeUser(client, "nobody");
            // An unknown code gives an empty department list, so even with a password posted the
            // log-in is refused with the empty department or role alert.
            Assert.Empty(page.Options("ddlDept"));
            var refused = client.Post(page, new Dictionary<string, string> { { "PassWord", "123" } }, "btnEnter");
            Assert.Contains("alert('部门或角色不能为空！');", refused.Html);
        }
    }
}
