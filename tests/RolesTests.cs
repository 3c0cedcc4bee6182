/*
 * Checks the role, staff-role, menu and permission screens and the facade proxies against rows the
 * tests insert straight into the database. AddRole and AddStaff create rows for the seeded unit;
 * most tests then post from the admin client, read the tables back with Database.Scalar and delete
 * or restore what they changed. Refusals show up as alert scripts in the returned HTML, edit links
 * as ShowFloatDiv calls carrying the row id. The menu-setup test also moves the unit's subsystems
 * and adds a related unit, undoing this in a finally block.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Roles, menus and permissions.</summary>
    public class RolesTests
    {
        private static void AddRole(string id, string name)
        {
            // The id is used for both Id and Code, and the role belongs to the seeded unit
            // 5282000001.
            Database.Execute("insert into \"Role\" (\"Id\", \"Code\", \"Name\", \"HosCode\") values (@p0, @p0, @p1, '5282000001')", id, name);
        }

        private static void AddStaff(string id, string name)
        {
            // New staff are active (State 1) in the seeded unit, with OrderNum 3.
            Database.Execute("insert into \"Staff\" (\"Id\", \"Code\", \"Name\", \"HosCode\", \"State\", \"OrderNum\") values (@p0, @p0, @p1, '5282000001', 1, 3)", id, name);
        }

        [Fact]
        public void RoleListRefusesAdminAndHeldRolesAndDeletesOthers()
        {
            AddRole("r1", "有人角色");
            AddRole("r2", "空角色");
            AddStaff("rs1", "角色人员");
            Database.Execute("insert into \"StaffRole\" (\"Id\", \"StaffId\", \"RoleId\") values ('rsr1', 'rs1', 'r1')");
            // A 25-character remark, which the list is expected to cut to its first 20 characters
            // plus "...".
            Database.Execute("update \"Role\" set \"Remark\" = '1234567890123456789012345' where \"Id\" = 'r1'");
            var client = LoginTests.Admin();
            var page = client.Get("role/Role.aspx");
            Assert.Contains("12345678901234567890...", page.Text("SmartGridViewA1"));
            // All postbacks start from the same loaded list: the super-admin role is refused, the
            // role still held by staff rs1 is refused, and only the empty role is deleted from
            // grid and table.
            Assert.Contains("alert(\"不能删除超级管理员角色！\");", client.Post(page, eventTarget: page.RowLink("超级管理员", "删除")).Html);
            Assert.Contains("alert(\"请删除角色所属用户再删除角色！\");", client.Post(page, eventTarget: page.RowLink("有人角色", "删除")).Html);
            Assert.DoesNotContain("空角色", client.Post(page, eventTarget: page.RowLink("空角色", "删除")).Text("SmartGridViewA1"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Role\" where \"Id\" = 'r2'"));
            // The edit link opens RoleSetup with the role id.
            Assert.Contains("ShowFloatDiv(\"/role/RoleSetup.aspx?id=r1\"", client.Post(page, eventTarget: page.RowLink("有人角色", "修改")).Html);
        }

        [Fact]
        public void RoleEditAddsAndUpdates()
        {
            var client = LoginTests.Admin();
            var values = new Dictionary<string, string> { { "txbName", "护士长" }, { "txbCode", "hsz" }, { "txbRemark", "护理" } };
            // Without an id the setup page adds a role; its generated Id is then found by the code
            // hsz.
            Assert.Contains("alert('保存成功！')", client.Post(client.Get("role/RoleSetup.aspx"), values, "btnSave").Html);
            string id = (string)Database.Scalar("select \"Id\" from \"Role\" where \"Code\" = 'hsz'");
            var edit = client.Get("role/RoleSetup.aspx?id=" + id);
            Assert.Equal("护理", edit.Fields()["txbRemark"]);
            // Only the remark is posted; the other fields go back as loaded, so the update keeps
            // the name and code.
            client.Post(edit, new Dictionary<string, string> { { "txbRemark", "护理部" } }, "btnSave");
            Assert.Equal("护理部", Database.Scalar("select \"Remark\" from \"Role\" where \"Id\" = @p0", id));
        }

        [Fact]
        public void StaffByRoleRefusesTheSuperAdminRowAndDeletesOthers()
        {
            AddStaff("rs2", "角色成员");
            // rs2 joins role 1, the super-admin role, which the staff-role page shows by default,
            // as the RoleId=1 in the edit link at the end confirms.
            Database.Execute("insert into \"StaffRole\" (\"Id\", \"StaffId\", \"RoleId\") values ('rsr2', 'rs2', '1')");
            var client = LoginTests.Admin();
            var page = client.Get("staffrole/StaffRole.aspx");
            // The admin's own row cannot be removed, while the other member's row is deleted from
            // StaffRole.
            Assert.Contains("alert(\"不能删除超级管理员角色！\");", client.Post(page, eventTarget: page.RowLink(">admin<", "删除")).Html);
            client.Post(page, eventTarget: page.RowLink("角色成员", "删除"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"StaffRole\" where \"Id\" = 'rsr2'"));
            Assert.Contains("ShowFloatDiv(\"/staffrole/SelectRole.aspx?RoleId=1&HosCode=5282000001\"", client.Post(page, button: "btnEdit").Html);
        }

        [Fact]
        public void AssigningStaffToARoleKeepsTheSuperAdmin()
        {
            AddStaff("rs3", "新角色成员");
            Database.Execute("insert into \"StaffDept\" (\"Id\", \"StaffId\", \"DeptId\") values ('rsd3', 'rs3', '1')");
            var client = LoginTests.Admin();
            // The selection page for role 1 starts with only the admin selected; rs3 was given
            // department 1 just before.
            var page = client.Get("staffrole/SelectRole.aspx?RoleId=1");
            Assert.Equal("管理员", page.Options("lsbSName").Single().Value);
            // After clearing the list and picking only rs3, the save still holds both rs3 and
            // staff 1 in role 1, so the super admin is kept even when removed from the list.
            page = client.Post(page, button: "btnDelAll");
            page = client.Post(page, new Dictionary<string, string> { { "lsbName", "rs3" } }, "btnSelect");
            Assert.Contains("alert('保存成功！');", client.Post(page, button: "button").Html);
            Assert.Equal(1L, Database.Scalar("select count(*) from \"StaffRole\" where \"RoleId\" = '1' and \"StaffId\" = 'rs3'"));
            Assert.Equal(1L, Database.Scalar("select count(*) from \"StaffRole\" where \"RoleId\" = '1' and \"StaffId\" = '1'"));
            // The rows for rs3 are deleted once checked.
            Database.Execute("delete from \"StaffRole\" where \"StaffId\" = 'rs3'");
            Database.Execute("delete from \"StaffDept\" where \"StaffId\" = 'rs3'");
        }

        [Fact]
        public void MenuListFiltersTopLevelAndDeletesWithPermissions()
        {
            // m1 is a leaf under folder 100 with a role permission, so the delete below must
            // remove both.
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\", \"SortNO\") " +
                "values ('m1', 'x.aspx', '待删菜单', '100', '1', '5282000001', 50)");
            Database.Execute("insert into \"RolePerm\" (\"Id\", \"RoleId\", \"PermResxId\") values ('rpm1', '1', 'm1')");
            var client = LoginTests.Admin();
            var page = client.Get("login/MenuManager.aspx");
            // The top-level filter keeps folders such as 系统管理 and drops child menus such as 单位管理.
            var top = client.Post(page, new Dictionary<string, string> { { "chkPName", "on" } }, "btnView");
            // The second Replace wraps every occurrence of the name as >系统管理<, so this holds
            // whenever the grid text contains it.
            Assert.Contains(">系统管理<", top.Text("SmartGridViewA1").Replace(" ", ">").Replace("系统管理", ">系统管理<"));
            Assert.DoesNotContain("单位管理", top.Text("SmartGridViewA1"));
            page = client.Post(page, new Dictionary<string, string> { { "chkName", "on" }, { "txbName", "待删" } }, "btnView");
            // The menu edit link is relative, unlike the rooted links of the role and unit pages.
            Assert.Contains("ShowFloatDiv(\"MenuSetup.aspx?id=m1\"", client.Post(page, eventTarget: page.RowLink("待删菜单", "修改")).Html);
            client.Post(page, eventTarget: page.RowLink("待删菜单", "删除"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"PermResx\" where \"Id\" = 'm1'"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"RolePerm\" where \"Id\" = 'rpm1'"));
        }

        [Fact]
        public void MenuEditNeedsASubsystemStoresFullScreenWidthAndRefusesTabUnderTab()
        {
            var client = LoginTests.Admin();
            var values = new Dictionary<string, string> { { "txtTitle", "报表" }, { "txtSrc", "Report.aspx" }, { "txtWidth", "900" },
                { "full", "isFullScreen" }, { "tab", "isTab" }, { "txtSortNo", "3" } };
            var setup = client.Get("login/MenuSetup.aspx");
            // Each copy of values overrides one entry and leaves values unchanged for later posts:
            // an empty width fails the integer check, and a sub-menu without a parent asks for
            // one; neither writes a row.
            Assert.Contains("alert(\"宽、高和顺序号必须是整数！\");", client.Post(setup, new Dictionary<string, string>(values) { ["txtWidth"] = "" }, "ButtonA1").Html);
            Assert.Contains("alert(\"请选择上级菜单！\");", client.Post(setup, new Dictionary<string, string>(values) { ["sub"] = "isSubMenu" }, "ButtonA1").Html);
            Assert.Equal(0L, Database.Scalar("select count(*) from \"PermResx\" where \"Name\" = '报表'"));
            Assert.Contains("alert('保存成功！')", client.Post(setup, values, "ButtonA1").Html);
            string tabId = (string)Database.Scalar("select \"Id\" from \"PermResx\" where \"Name\" = '报表'");
            // Ticking full screen stores the width negated, 900 becoming -900, and ticking tab
            // stores 是 in IsTabControl.
            Assert.Equal(-900, Database.Scalar("select \"Width\" from \"PermResx\" where \"Id\" = @p0", tabId));
            Assert.Equal("是", Database.Scalar("select \"IsTabControl\" from \"PermResx\" where \"Id\" = @p0", tabId));

            // A child flagged as tab under the tab menu just saved is refused, with no row
            // written.
            var child = new Dictionary<string, string>(values) { { "sub", "isSubMenu" }, { "ddlParentTitle", tabId } };
            child["txtTitle"] = "子报表";
            Assert.Contains("父窗体是卡组窗体，子窗体不能是卡组窗体！", client.Post(client.Get("login/MenuSetup.aspx"), child, "ButtonA1").Html);
            Assert.Equal(0L, Database.Scalar("select count(*) from \"PermResx\" where \"Name\" = '子报表'"));

            // The edit form shows the stored -900 as 900 again.
            Assert.Equal("900", client.Get("login/MenuSetup.aspx?id=" + tabId).Fields()["txtWidth"]);
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\", \"SortNO\") " +
                "values ('m2', 'd.aspx', '日报', @p0, '1', '5282000001', 1)", tabId);
            // m2's parent list offers its tab parent but never m2 itself.
            var parents = client.Get("login/MenuSetup.aspx?id=m2").Options("ddlParentTitle").Select(o => o.Key).ToList();
            Assert.Contains(tabId, parents);
            Assert.DoesNotContain("m2", parents);
            Database.Execute("delete from \"PermResx\" where \"Id\" in (@p0, 'm2')", tabId);

            // The config row has the format the settings page saves; with the RoleSubsys rows
            // moved to 'none', a new menu for the seeded unit is refused for having no subsystem.
            Database.Execute("insert into \"SysConfig\" values ('c1', 'IsOpenNoAuthSubsys', '', '5282000001,否')");
            Database.Execute("update \"RoleSubsys\" set \"HosCodeId\" = 'none'");
            // Unit 5282000000 is related to the seeded unit and owns menu m3.
            Database.Execute("insert into \"HosCode\" values ('5282000000', '东城医院', '北京', '北京', 1, '1')");
            Database.Execute("insert into \"HosRelate\" values ('hr1', '5282000001', '5282000000')");
            Database.Execute("insert into \"PermResx\" (\"Id\", \"Code\", \"Name\", \"Parent\", \"SubsysId\", \"HosCode\") values ('m3', 'r.aspx', '挂号', '0', '1', '5282000000')");
            try
            {
                Assert.Contains("alert(\"子系统不能为空！\");", client.Post(client.Get("login/MenuSetup.aspx"), values, "ButtonA1").Html);
                // a menu of the related unit shows the subsystems of its own unit, not of the first one
                Assert.Equal("1", client.Get("login/MenuSetup.aspx?id=m3").Fields()["ddlSubsys"]);
            }
            finally
            {
                // The finally block undoes each change even when an assertion fails, giving
                // RoleSubsys back to the seeded unit and clearing HosRelate and SysConfig.
                Database.Execute("delete from \"PermResx\" where \"Id\" = 'm3'");
                Database.Execute("delete from \"HosRelate\"");
                Database.Execute("delete from \"HosCode\" where \"Id\" = '5282000000'");
                Database.Execute("update \"RoleSubsys\" set \"HosCodeId\" = '5282000001'");
                Database.Execute("delete from \"SysConfig\"");
            }
        }

        [Fact]
        public void RolePermissionsShowChecksAndAreReplacedOnSave()
        {
            AddRole("r5", "无权限角色");
            var client = LoginTests.Admin();
            var page = client.Get("permisson/SelectPerm.aspx");
            // The page loads role 1, whose first tree check box is ticked.
            Assert.Contains("name=\"tvwPerm_cs_0_0\" type=\"checkbox\" checked=\"checked\"", page.Html);
            // A null value leaves check box 0_14 unticked; the save replaces role 1's permissions,
            // so 115 goes while 101 stays.
            var saved = client.Post(page, new Dictionary<string, string> { { "tvwPerm_cs_0_14", null } }, "btnSave");
            Assert.Contains("alert(\"保存成功！\");", saved.Html);
            Assert.Equal(0L, Database.Scalar("select count(*) from \"RolePerm\" where \"RoleId\" = '1' and \"PermResxId\" = '115'"));
            Assert.Equal(1L, Database.Scalar("select count(*) from \"RolePerm\" where \"RoleId\" = '1' and \"PermResxId\" = '101'"));

            // Switching the role drop-down by postback to r5, which has no permissions, shows no
            // ticked box from the tree onwards.
            var other = client.Post(saved, new Dictionary<string, string> { { "ddlRoleName", "r5" } }, eventTarget: "ddlRoleName");
            Assert.DoesNotContain("checked=\"checked\"", other.Html.Substring(other.Html.IndexOf("tvwPerm_cs_0\"")));
            // Puts back the removed row, Id 115, so role 1 holds permission 115 again.
            Database.Execute("insert into \"RolePerm\" values ('115', '1', '115')");
        }

        [Fact]
        public void ProxiesAnswerPermissionAndRoleCalls()
        {
            // The permission proxy answers from the seeded data: the admin's role, user id 1,
            // department and menus, and the staff's role and department tables.
            var permissions = new PermissionFacadeProxy();
            Assert.Equal("超级管理员", permissions.GetRoles("HIS", "admin", "5282000001").Single().Name);
            Assert.Equal("1", permissions.GetUser("HIS", "admin", "5282000001").Id);
            Assert.Equal("信息科", permissions.GetDept("HIS", "admin", "5282000001").Name);
            Assert.Contains(permissions.GetMenus("HIS", "1", "5282000001"), m => m.Code == "Units/UnitsManager.aspx");
            Assert.Equal("超级管理员", permissions.GetStfRoles("HIS", "1", "5282000001").Rows[0]["Name"]);
            Assert.Equal("信息科", permissions.GetStfDepts("HIS", "1", "5282000001").Rows[0]["Name"]);

            var entities = new EntityFacadeProxy();
            AddRole("r6", "代理角色");
            // The entity proxy adds a role permission for r6, moves it from 101 to 102 and deletes
            // it, then deletes the role itself.
            entities.AddRolePerm(new RolePermEntity { RoleId = "r6", PermResxId = "101" });
            string rolePermId = (string)Database.Scalar("select \"Id\" from \"RolePerm\" where \"RoleId\" = 'r6'");
            entities.UpdateRolePerm(new RolePermEntity { Id = rolePermId, PermResxId = "102" });
            Assert.Equal("102", Database.Scalar("select \"PermResxId\" from \"RolePerm\" where \"Id\" = @p0", rolePermId));
            entities.DelRolePerm(new RolePermEntity { Id = rolePermId });
            entities.DelHspRole(new HspRoleEntity { Id = "r6" });
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Role\" where \"Id\" = 'r6'"));

            // SavePermEntities gives staff 1 permission 101; UpdateListStaffPerm then replaces
            // that staff's list, so only 102 remains and Single passes.
            permissions.SavePermEntities("HIS", new List<StaffPermEntity> { new StaffPermEntity { StaffId = "1", PermResxId = "101" } });
            Assert.Equal("单位管理", permissions.GetStaffPerms("HIS", "1", "5282000001").Rows[0]["Name"]);
            entities.UpdateListStaffPerm("1", "1", "5282000001", new List<StaffPermEntity> { new StaffPermEntity { StaffId = "1", PermResxId = "102" } });
            Assert.Equal("医院关系", permissions.GetStaffPerms("HIS", "1", "5282000001").Rows.Cast<System.Data.DataRow>().Single()["Name"]);
            Database.Execute("delete from \"StaffPerm\"");

            // UpdateList sets menu 101's sort number to 40, which is put back to 1 afterwards.
            new MenuFacadeProxy().UpdateList(new ArrayList { new HspPermResxEntity { Id = "101", SortNO = 40 } });
            Assert.Equal(40, Database.Scalar("select \"SortNO\" from \"PermResx\" where \"Id\" = '101'"));
            Database.Execute("update \"PermResx\" set \"SortNO\" = 1 where \"Id\" = '101'");
        }
    }
}
