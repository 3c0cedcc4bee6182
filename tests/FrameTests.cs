/*
 * Covers the log-in screens other than the admin one, the main frame with its menu tree and top
 * bar, the index menu, and the page guard and log-out. Several tests change seeded rows (StaffDept
 * '1', Subsystem '1', extra PermResx and RolePerm rows) and set them back afterwards, mostly in
 * finally blocks, because all tests share one database.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WebView.Tests
{
    /// <summary>The other log-in screens, the main page and the frame.</summary>
    public class FrameTests
    {
        /// <summary>
        /// Chooses the unit, then types the user code as a postback event, so the page can react to
        /// the code before the password is posted with btnLogin.
        /// </summary>
        private static Page FrameLogIn(WebClient client, string page, string password)
        {
            var login = client.Get(page);
            login = client.Post(login, new Dictionary<string, string> { { "ddlHosCode", "5282000001" }, { "txtUserCode", "admin" } }, eventTarget: "txtUserCode");
            return client.Post(login, new Dictionary<string, string> { { "txtPasswd", password } }, "btnLogin");
        }

        [Fact]
        public void ErpLoginRefusesAForeignDepartmentThenOpensIndex()
        {
            var client = new WebClient();
            // Opened with the unit id, the page offers exactly one subsystem, 系统管理.
            var page = client.Get("Content/Frame/NewAdminLogin.aspx?id=" + LoginTests.UnitId);
            Assert.Equal("系统管理", page.Options("ddlSystem").Single().Value);
            // Typing the user code posts back, which fills the department and role choices for
            // that user.
            page = client.Post(page, new Dictionary<string, string> { { "UserCode", "admin" } }, eventTarget: "UserCode");

            // the department is taken from the staff after the list was filled
            Database.Execute("update \"StaffDept\" set \"StaffId\" = 'x' where \"Id\" = '1'");
            try
            {
                // StaffDept '1' now points to a staff id that doesn't exist, so the department
                // chosen earlier no longer belongs to admin and the log-in is refused.
                var refused = client.Post(page, new Dictionary<string, string> { { "PassWord", "123" } }, "btnEnter");
                Assert.Contains("alert('部门或角色无效，请重新选择！');", refused.Html);
            }
            finally
            {
                // Points the link back at staff '1', even when the assertion fails.
                Database.Execute("update \"StaffDept\" set \"StaffId\" = '1' where \"Id\" = '1'");
            }

            // The same page, still holding its earlier choices, now logs in and opens Index, whose
            // label shows the chosen subsystem.
            var index = client.Post(page, new Dictionary<string, string> { { "PassWord", "123" } }, "btnEnter");
            Assert.EndsWith("/Index.aspx", index.Uri.AbsolutePath);
            Assert.Equal("系统管理", index.Text("lblSubSys"));
        }

        [Fact]
        public void FrameLoginOpensMainWithTreeAndTools()
        {
            // the admin's unit is not the first in the list: the chosen one is kept over the postbacks
            Database.Execute("insert into \"HosCode\" values ('5282000000', '东城医院', '北京', '北京', 1, '1')");
            var client = new WebClient();
            // A wrong password is refused with an alert.
            Assert.Contains("alert(\"密码错误，请重新输入\");", FrameLogIn(client, "Content/Frame/Login.aspx", "1").Html);

            var main = FrameLogIn(client, "Content/Frame/Login.aspx", "123");
            Assert.EndsWith("/Content/Frame/Main.aspx", main.Uri.AbsolutePath);
            // The main frame loads the menu tree from UserIndexTree.aspx.
            Assert.Contains("UserIndexTree.aspx", main.Html);

            var tree = client.Get("Content/Frame/UserIndexTree.aspx").Html;
            // The subsystem heading, its hidden child list and the 单位管理 link that opens in Mframe
            // must all appear in the tree markup.
            Assert.Contains("<span class=\"icon-rsgl\">系统管理</span>", tree);
            Assert.Contains("<ul id=\"a100d\" style=\"display: none;\" class=\"U1\">", tree);
            Assert.Contains("<a href=\"/Units/UnitsManager.aspx\" id=\"a100101\" target=\"Mframe\"><span>单位管理</span></a>", tree);

            // The top bar takes its image path from the subsystem's RelativeFloder. The value is
            // restored right after the page is fetched and before the assertions run.
            Database.Execute("update \"Subsystem\" set \"RelativeFloder\" = 'erp.gif' where \"Id\" = '1'");
            var top = client.Get("Content/Frame/UserIndexTop.aspx").Html;
            Database.Execute("update \"Subsystem\" set \"RelativeFloder\" = 'UserIndexTop_files/main_title.gif' where \"Id\" = '1'");
            Assert.Contains("<img src=\"erp.gif\"", top);
            Assert.Contains(">修改密码</a>", top);

            // NewLogin.aspx, in a fresh session, reaches the same main frame.
            Assert.EndsWith("/Content/Frame/Main.aspx", FrameLogIn(new WebClient(), "Content/Frame/NewLogin.aspx", "123").Uri.AbsolutePath);
            Database.Execute("delete from \"HosCode\" where \"Id\" = '5282000000'");
        }

        [Fact]
        public void IndexMenuLeavesOutEmptyTopFolders()
        {
            // Adds a top-level folder (Parent '0', empty Code) with no children and grants it to
            // role '1'. The menu must leave it out.
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\", \"SortNO\") " +
                "values ('900', '', '空文件夹', '0', '1', '5282000001', 9)");
            Database.Execute("insert into \"RolePerm\" (\"Id\", \"RoleId\", \"PermResxId\") values ('900', '1', '900')");
            try
            {
                var menu = LoginTests.LogIn(new WebClient()).Html;
                Assert.Contains("系统管理", menu);
                Assert.Contains("单位管理", menu);
                Assert.DoesNotContain("空文件夹", menu);
            }
            finally
            {
                Database.Execute("delete from \"RolePerm\" where \"Id\" = '900'");
                Database.Execute("delete from \"PermResx\" where \"Id\" = '900'");
            }
        }

        [Fact]
        public void LogoutAndGuardSendToLoginAndRefuseUngrantedPages()
        {
            var client = new WebClient();
            // Without a log-in, Index.aspx redirects to the admin log-in page.
            Assert.EndsWith("/login/AdminLogin.aspx", client.Get("Index.aspx").Uri.AbsolutePath);

            // Registers UserIndexCenter.aspx as a menu page but grants it to no role. After log-in
            // the guard answers 403, while UserIndexBottom.aspx, which is not registered as a menu
            // page, still returns 200.
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\", \"SortNO\") " +
                "values ('901', 'Content/Frame/UserIndexCenter.aspx', '欢迎页', '100', '1', '5282000001', 99)");
            try
            {
                LoginTests.LogIn(client);
                var refused = client.Get("Content/Frame/UserIndexCenter.aspx");
                Assert.Equal(403, refused.Status);
                Assert.Equal(200, client.Get("Content/Frame/UserIndexBottom.aspx").Status);
            }
            finally
            {
                Database.Execute("delete from \"PermResx\" where \"Id\" = '901'");
            }

            // After log-out, even the page that was allowed redirects to the log-in page.
            client.Get("Content/Frame/Logout.aspx");
            Assert.EndsWith("/login/AdminLogin.aspx", client.Get("Content/Frame/UserIndexBottom.aspx").Uri.AbsolutePath);
        }
    }
}
