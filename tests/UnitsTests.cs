/*
 * Covers the unit, hospital relation, subsystem, unit-subsystem and system-setting screens, each
 * test logging in through LoginTests.LogIn and working on rows it inserts. SaveUnit fills the unit
 * form shared by the add and edit cases. The settings test ties the configuration back to the menu
 * screen, whose subsystem list narrows once the unit's setting is 否. Several tests delete their
 * rows at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Units, hospital relations, subsystems and system settings.</summary>
    public class UnitsTests
    {
        /// <summary>
        /// The code is only posted when given, since the edit page shows it as a label instead of a
        /// box; ddlProperty 2 ends up stored as BusinessNature 2.
        /// </summary>
        private static Page SaveUnit(WebClient client, string url, string code, string name)
        {
            var page = client.Get(url);
            var values = new Dictionary<string, string> { { "txbName", name }, { "txbProvince", "浙江" }, { "txbCity", "杭州" }, { "ddlProperty", "2" } };
            if (code != null)
                values["txbCode"] = code;
            return client.Post(page, values, "btnSave");
        }

        [Fact]
        public void UnitEditKeepsTypedCodeRefusesUsedOnesAndUpdates()
        {
            var client = new WebClient();
            LoginTests.LogIn(client);
            // A new code saves; the same code again, or the seeded unit's code, is refused.
            Assert.Contains("alert('保存成功！')", SaveUnit(client, "Units/UnitsEdit.aspx", "5282000101", "编辑医院").Html);
            Assert.Equal("编辑医院", Database.Scalar("select \"HosName\" from \"HosCode\" where \"Id\" = '5282000101'"));
            Assert.Contains("alert(\"该单位编码已被使用！\");", SaveUnit(client, "Units/UnitsEdit.aspx", "5282000101", "又一个").Html);
            Assert.Contains("alert(\"该单位编码已被使用！\");", SaveUnit(client, "Units/UnitsEdit.aspx", "5282000001", "又一个").Html);

            var edit = client.Get("Units/UnitsEdit.aspx?Id=5282000101");
            Assert.Equal("5282000101", edit.Text("lblCode"));
            // Editing by Id posts no code and renames the unit, keeping the property value.
            SaveUnit(client, "Units/UnitsEdit.aspx?Id=5282000101", null, "改名医院");
            Assert.Equal("改名医院", Database.Scalar("select \"HosName\" from \"HosCode\" where \"Id\" = '5282000101'"));
            Assert.Equal(2, Database.Scalar("select \"BusinessNature\" from \"HosCode\" where \"Id\" = '5282000101'"));
        }

        [Fact]
        public void UnitsListFiltersUsesAndStops()
        {
            Database.Execute("insert into \"HosCode\" values ('5282000102', '停用测试医院', '浙江', '杭州', 1, '1')");
            var client = new WebClient();
            LoginTests.LogIn(client);
            var page = client.Get("Units/UnitsManager.aspx");
            Assert.Contains("5282000001", page.Html);

            // The name filter shows the inserted unit and hides the seeded one.
            page = client.Post(page, new Dictionary<string, string> { { "chkName", "on" }, { "txbName", "停用测试" } }, "btnView");
            Assert.Contains("5282000102", page.Html);
            Assert.DoesNotContain("5282000001", page.Html);

            // Stopping sets State to 2 and starting sets it back to 1; each postback uses the page
            // the last one returned.
            page = client.Post(page, eventTarget: page.RowLink("5282000102", "停用"));
            Assert.Equal("2", Database.Scalar("select \"State\" from \"HosCode\" where \"Id\" = '5282000102'"));
            page = client.Post(page, eventTarget: page.RowLink("5282000102", "启用"));
            Assert.Equal("1", Database.Scalar("select \"State\" from \"HosCode\" where \"Id\" = '5282000102'"));

            // A fresh list is loaded to try stopping the logged-in unit, which is refused and left
            // at State 1.
            var current = client.Get("Units/UnitsManager.aspx");
            var refused = client.Post(current, eventTarget: current.RowLink("5282000001", "停用"));
            Assert.Contains("alert(\"不能停用当前系统!\");", refused.Html);
            Assert.Equal("1", Database.Scalar("select \"State\" from \"HosCode\" where \"Id\" = '5282000001'"));

            // The edit link opens UnitsEdit with the unit's Id.
            Assert.Contains("ShowFloatDiv(\"/Units/UnitsEdit.aspx?Id=5282000102\"",
                client.Post(current, eventTarget: current.RowLink("5282000102", "修改")).Html);
        }

        [Fact]
        public void HospitalRelationsAreSavedQueriedAndDeleted()
        {
            Database.Execute("insert into \"HosCode\" values ('5282000103', '关联医院', '浙江', '杭州', 1, '1')");
            var client = new WebClient();
            LoginTests.LogIn(client);
            var page = client.Get("AASMgr/HosManager.aspx");
            // The chosen unit moves to the selected list; saving writes a relation with the
            // logged-in unit as MainHosId and lists it in the grid.
            page = client.Post(page, new Dictionary<string, string> { { "lsbHos", "5282000103" } }, "btnAdd");
            Assert.Contains(page.Options("lsbSHos"), o => o.Key == "5282000103");
            page = client.Post(page, button: "btnSave");
            Assert.Equal(1L, Database.Scalar("select count(*) from \"HosRelate\" where \"MainHosId\" = '5282000001' and \"HosId\" = '5282000103'"));
            Assert.Contains("关联医院", page.Text("sgvList"));

            // An unmatched name hides the row; the next post only changes the text and keeps the
            // filter box ticked, so 关联 finds the row again for the delete, which empties
            // HosRelate.
            page = client.Post(page, new Dictionary<string, string> { { "chkHos", "on" }, { "txbHos", "没有这个" } }, "btnSelect");
            Assert.DoesNotContain("关联医院", page.Text("sgvList"));
            page = client.Post(page, new Dictionary<string, string> { { "txbHos", "关联" } }, "btnSelect");
            page = client.Post(page, eventTarget: page.RowLink("关联医院", "删除"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"HosRelate\""));
        }

        [Fact]
        public void SubsystemsAreAddedRefusedWhileUsedAndDeleted()
        {
            var client = new WebClient();
            LoginTests.LogIn(client);
            var values = new Dictionary<string, string> { { "txbCode", "HIS" }, { "txbName", "医院信息系统" }, { "txbPort", "80八一" } };
            // A port with non-digits fails the integer check before anything is saved.
            Assert.Contains("alert(\"端口必须是整数！\");", client.Post(client.Get("subsys/SubsysEdit.aspx"), values, "btnSave").Html);
            values["txbPort"] = "8081";
            Assert.Contains("alert('保存成功！')", client.Post(client.Get("subsys/SubsysEdit.aspx"), values, "btnSave").Html);
            Assert.Equal(8081, Database.Scalar("select \"Port\" from \"Subsystem\" where \"SubsysCode\" = 'HIS'"));
            // Posting the same code HIS again is refused.
            Assert.Contains("alert(\"该子系统代码已使用！\");", client.Post(client.Get("subsys/SubsysEdit.aspx"), values, "btnSave").Html);

            var list = client.Get("subsys/SubsysManager.aspx");
            // ERP still has menus under it, so its delete is refused; the new subsystem has none
            // and is deleted.
            var refused = client.Post(list, eventTarget: list.RowLink("ERP", "删除"));
            Assert.Contains("alert(\"请删除该子系统下的菜单再删除子系统！\");", refused.Html);
            var deleted = client.Post(list, eventTarget: list.RowLink("医院信息系统", "删除"));
            Assert.DoesNotContain("医院信息系统", deleted.Html);
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Subsystem\" where \"SubsysCode\" = 'HIS'"));
        }

        [Fact]
        public void UnitSubsystemsAreReplacedAndDeleted()
        {
            Database.Execute("insert into \"Subsystem\" (\"Id\", \"SubsysCode\", \"SubsysName\", \"State\") values ('50', 'WMS', '仓储系统', 1)");
            var client = new WebClient();
            LoginTests.LogIn(client);
            var page = client.Get("SubSysDis.aspx");
            // Before the change the unit holds only 系统管理.
            Assert.Equal("系统管理", page.Options("lsbSSub").Single().Value);
            page = client.Post(page, new Dictionary<string, string> { { "lsbSub", "50" } }, "btnAdd");
            page = client.Post(page, button: "btnSave");
            // Saving the selected list gives the unit two RoleSubsys rows; deleting the grid row
            // removes the one for 50.
            Assert.Equal(2L, Database.Scalar("select count(*) from \"RoleSubsys\" where \"HosCodeId\" = '5282000001'"));
            page = client.Post(page, eventTarget: page.RowLink("仓储系统", "删除"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"RoleSubsys\" where \"SubsysId\" = '50'"));
            Database.Execute("delete from \"Subsystem\" where \"Id\" = '50'");
        }

        [Fact]
        public void SettingsListUnitsByValueSaveRowsAndNarrowTheMenuSubsystems()
        {
            Database.Execute("insert into \"Subsystem\" (\"Id\", \"SubsysCode\", \"SubsysName\", \"State\") values ('51', 'OA', '办公系统', 1)");
            var client = new WebClient();
            LoginTests.LogIn(client);
            // With no setting stored, the menu screen offers two subsystems.
            Assert.Equal(2, client.Get("login/MenuManager.aspx").Options("ddlSubsys").Count);
            var page = client.Get("Content/Pages/SysManage/SysConfig.aspx");
            // Choosing 否 is a postback of its own before the unit can be added; the save stores
            // the unit code and 否 joined by a comma.
            page = client.Post(page, new Dictionary<string, string> { { "ddlIsOpen", "否" } }, eventTarget: "ddlIsOpen");
            page = client.Post(page, new Dictionary<string, string> { { "lsbHos", "5282000001" } }, "btnAdd");
            client.Post(page, button: "btnSave");
            Assert.Equal("5282000001,否", Database.Scalar("select \"ParameterValue\" from \"SysConfig\" where \"ParameterCode\" = 'IsOpenNoAuthSubsys'"));

            var again = client.Get("Content/Pages/SysManage/SysConfig.aspx");
            // On reload the selected list stays empty until 否 is chosen again, which brings the
            // saved unit back.
            Assert.Empty(again.Options("lsbSHos"));
            again = client.Post(again, new Dictionary<string, string> { { "ddlIsOpen", "否" } }, eventTarget: "ddlIsOpen");
            Assert.Equal("5282000001", again.Options("lsbSHos").Single().Key);
            // 否: the menu screen lists only the unit's own subsystems
            Assert.Equal("系统管理", client.Get("login/MenuManager.aspx").Options("ddlSubsys").Single().Value);
            // The config row and the OA subsystem are removed at the end.
            Database.Execute("delete from \"SysConfig\"");
            Database.Execute("delete from \"Subsystem\" where \"Id\" = '51'");
        }
    }
}
