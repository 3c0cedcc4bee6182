/*
 * Runs the unit registration flow end to end. Register fills the public registration form without
 * logging in, checks the thank-you message and the cleared form, and reads back the new row's id
 * from UnitRegister. The other tests log in as admin and use that id to filter and audit the list,
 * open the detail, reply and menu pages, send a reply mail, and finally turn the registration into
 * a unit with its own copy of the chosen menus. Each test registers under its own unit name, so
 * the id lookups by name stay apart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Unit registration: register, review, detail, reply by mail, give menus.</summary>
    public class RegistrationTests
    {
        /// <summary>
        /// Returns the Id of the stored row, found by unit name, so the name has to be unique among
        /// registrations.
        /// </summary>
        private static string Register(string unitName, string contact)
        {
            var client = new WebClient();
            var page = client.Get("UnitRegister.aspx");
            var values = new Dictionary<string, string> { { "txbUnitName", unitName }, { "txbProvince", "江苏" }, { "txbCity", "南京" },
                { "txbContactName", contact }, { "txbEmail", "reg@example.com" }, { "txbContacePhone", "123456" }, { "txbRemark", "请开通" } };
            var answer = client.Post(page, values, "btnRegister");
            Assert.Contains("已提交注册信息，如审核成功，我们将通过邮箱给您回复", answer.Html);
            // The form is emptied after a successful submit.
            Assert.Equal("", answer.Fields()["txbUnitName"]);
            return (string)Database.Scalar("select \"Id\" from \"UnitRegister\" where \"UnitName\" = @p0", unitName);
        }

        [Fact]
        public void RegisteringWithoutLogInStoresTheRegistration()
        {
            string id = Register("注册医院", "王五");
            // A fresh registration starts with State 1 and ReplyState 1 and gets a registration
            // time.
            Assert.Equal("1", Database.Scalar("select \"State\" from \"UnitRegister\" where \"Id\" = @p0", id));
            Assert.Equal("1", Database.Scalar("select \"ReplyState\" from \"UnitRegister\" where \"Id\" = @p0", id));
            Assert.NotNull(Database.Scalar("select \"RegTime\" from \"UnitRegister\" where \"Id\" = @p0", id));
        }

        [Fact]
        public void ReviewFiltersAuditsAndOpensTheOtherPages()
        {
            string id = Register("审核医院", "赵六");
            // A second registration gives the name filter something to exclude.
            Register("别的医院", "钱七");
            var client = LoginTests.Admin();
            var page = client.Get("UnitRegister/UnitRegisterManage.aspx");
            // The name filter 赵 matches only the first registration's contact, and reply state 1
            // matches its unreplied state, so its row shows with 未回复 while the other registration
            // does not.
            page = client.Post(page, new Dictionary<string, string> { { "chkName", "on" }, { "txbName", "赵" }, { "chkReply", "on" }, { "ddlReplyState", "1" } }, "btnRefresh");
            var grid = page.Text("sgvUnits");
            Assert.Contains("审核医院", grid);
            Assert.Contains("未回复", grid);
            Assert.DoesNotContain("别的医院", grid);

            // The null entries clear the name and reply boxes, so only the time range applies; a
            // range in 2000 leaves out the registration just made.
            var dated = client.Post(page, new Dictionary<string, string> { { "chkName", null }, { "chkReply", null }, { "chkRegTime", "on" },
                { "cclStartTime", "2000-01-01" }, { "cclEndTime", "2000-01-02" } }, "btnRefresh");
            Assert.DoesNotContain("审核医院", dated.Text("sgvUnits"));

            // Auditing sets State 2, records staff 1 (the admin's user id, as the proxy test in
            // RolesTests shows) and a handling time; the user audit then moves State on to 3.
            page = client.Post(page, eventTarget: page.RowLink("审核医院", "审核"));
            Assert.Equal("2", Database.Scalar("select \"State\" from \"UnitRegister\" where \"Id\" = @p0", id));
            Assert.Equal("1", Database.Scalar("select \"StaffId\" from \"UnitRegister\" where \"Id\" = @p0", id));
            Assert.NotNull(Database.Scalar("select \"HandleTime\" from \"UnitRegister\" where \"Id\" = @p0", id));
            client.Post(page, eventTarget: page.RowLink("审核医院", "审核用户"));
            Assert.Equal("3", Database.Scalar("select \"State\" from \"UnitRegister\" where \"Id\" = @p0", id));

            // The detail, reply and menu links each answer with a script opening a floating window
            // for the registration id; all three post from the same list page.
            Assert.Contains("ShowFloatDiv(\"/UnitRegister/UnitRegisterDetail.aspx?id=" + id + "\"", client.Post(page, eventTarget: page.RowLink("审核医院", "详情")).Html);
            Assert.Contains("ShowFloatDiv(\"/UnitRegister/UnitRegisterReply.aspx?id=" + id + "\"", client.Post(page, eventTarget: page.RowLink("审核医院", "回复")).Html);
            Assert.Contains("ShowFloatDiv(\"/UnitRegister/MenuDistribute.aspx?Id=" + id + "\"", client.Post(page, eventTarget: page.RowLink("审核医院", "分配菜单")).Html);
        }

        [Fact]
        public void ReplyMailsThroughTheChosenServerAndDetailShowsIt()
        {
            string id = Register("回复医院", "孙八");
            var client = LoginTests.Admin();
            var detail = client.Get("UnitRegister/UnitRegisterDetail.aspx?Id=" + id);
            Assert.Equal("回复医院", detail.Fields()["txbUnitName"]);
            // Before any reply the detail shows a placeholder text.
            Assert.Equal("回复信息暂无", detail.Text("lbReply"));

            var page = client.Get("UnitRegister/UnitRegisterReply.aspx?Id=" + id);
            Assert.Equal("reg@example.com", page.Fields()["txtRecevieEmail"]);
            // Choosing the server is a postback of its own, so the reply form is posted afterwards
            // on the page it returns.
            page = client.Post(page, new Dictionary<string, string> { { "ddlServerUrl", "localhost" } }, eventTarget: "ddlServerUrl");
            var values = new Dictionary<string, string> { { "txtPort", "2526" }, { "txtSendEmail", "admin@example.com" },
                { "txtEmailTitle", "注册回复" }, { "txtContent", "您的注册已通过审核，欢迎使用本系统的全部功能。" } };
            // The test expects port 2526 to fail with a message and 2525 to succeed, after which
            // the reply state moves from 1 to 2 and the chosen server is stored in RegEmailInfo.
            Assert.Contains("邮件发送失败！", client.Post(page, values, "ButtonA1").Html);

            values["txtPort"] = "2525";
            Assert.Contains("alert(\"邮件发送成功！\");", client.Post(page, values, "ButtonA1").Html);
            Assert.Equal("2", Database.Scalar("select \"ReplyState\" from \"UnitRegister\" where \"Id\" = @p0", id));
            Assert.Equal("localhost", Database.Scalar("select \"ServerUrl\" from \"RegEmailInfo\" where \"UnitRegisterId\" = @p0", id));
            string log = "";
            // The mail log is read up to 20 times with 200 ms pauses, about 4 seconds at most,
            // stopping as soon as the recipient appears.
            for (int i = 0; i < 20 && !log.Contains("reg@example.com"); i++, Thread.Sleep(200))
                log = File.ReadAllText("/tmp/webview-run/mail.log");
            Assert.Contains("reg@example.com", log);

            detail = client.Get("UnitRegister/UnitRegisterDetail.aspx?Id=" + id);
            // The detail shortens the 23-character reply to its first 20 characters plus "...",
            // and keeps the full text in the title attribute.
            Assert.Contains("您的注册已通过审核，欢迎使用本系统的全部...", detail.Html);
            Assert.Contains("title=\"您的注册已通过审核，欢迎使用本系统的全部功能。\"", detail.Html);
        }

        [Fact]
        public void GivingMenusCreatesTheUnitAndCopiesTheChosenMenus()
        {
            string id = Register("菜单医院", "周九");
            var client = LoginTests.Admin();
            var page = client.Get("UnitRegister/MenuDistribute.aspx?Id=" + id);
            Assert.Equal("菜单医院", page.Fields()["txbUnitName"]);
            // Menu list keys are the menu id and its code joined by a comma.
            Assert.Contains(page.Options("lsbMenu"), o => o.Key == "101,Units/UnitsManager.aspx");

            // two empty folders side by side leave the chosen list once nothing is under them
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\") " +
                "values ('e1', '', '空甲', '100', '1', '5282000001'), ('e2', '', '空乙', '100', '1', '5282000001')");
            // Add-all copies every menu, including the empty folders, whose keys end in a comma
            // because their code is empty.
            var all = client.Post(page, button: "btnAddAll");
            Assert.Contains(all.Options("lsbSelect"), o => o.Key == "e2,");
            all = client.Post(all, new Dictionary<string, string> { { "lsbSelect", "101,Units/UnitsManager.aspx" } }, "btnDel");
            // The folders are removed again before the save below, which then copies only the two
            // menus counted at the end.
            Database.Execute("delete from \"PermResx\" where \"Id\" in ('e1', 'e2')");
            Assert.DoesNotContain(all.Options("lsbSelect"), o => o.Key.StartsWith("e"));

            page = client.Post(page, new Dictionary<string, string> { { "lsbMenu", "101,Units/UnitsManager.aspx" } }, "btnAdd");
            // Adding leaf 101 brings its parent folder 100 along, folder first.
            Assert.Equal(new[] { "100", "101" }, page.Options("lsbSelect").Select(o => o.Key.Split(',')[0]).ToArray());
            page = client.Post(page, new Dictionary<string, string> { { "txbHosCode", "5282000001" } }, "btnSave");
            // The seeded unit's code is refused; a new code then succeeds, creates the unit with
            // State 2 and links it to the registration through RegHos.
            Assert.Contains("该单位编码已被使用！", page.Html);

            page = client.Post(page, new Dictionary<string, string> { { "txbHosCode", "5282000201" } }, "btnSave");
            Assert.Contains("alert(\"保存成功！\");", page.Html);
            Assert.Equal("2", Database.Scalar("select \"State\" from \"HosCode\" where \"Id\" = '5282000201'"));
            Assert.Equal("5282000201", Database.Scalar("select \"HosCodeId\" from \"RegHos\" where \"UnitRegisterId\" = @p0", id));
            // The copied folder gets a new Id, and the copied leaf points to that copy, not to the
            // seeded folder 100.
            string folder = (string)Database.Scalar("select \"Id\" from \"PermResx\" where \"HosCode\" = '5282000201' and \"Name\" = '系统管理'");
            Assert.NotEqual("100", folder);
            Assert.Equal(folder, Database.Scalar("select \"Parent\" from \"PermResx\" where \"HosCode\" = '5282000201' and \"Code\" = 'Units/UnitsManager.aspx'"));
            Assert.Equal(2L, Database.Scalar("select count(*) from \"PermResx\" where \"HosCode\" = '5282000201'"));

            var again = client.Get("UnitRegister/MenuDistribute.aspx?Id=" + id);
            // Once the unit exists, reopening shows the code box disabled, checked within 200
            // characters either side of its id, and lists the two saved menus.
            Assert.Contains("disabled", again.Html.Substring(again.Html.IndexOf("id=\"txbHosCode\"") - 200, 400));
            Assert.Equal(2, again.Options("lsbSelect").Count);
        }
    }
}
