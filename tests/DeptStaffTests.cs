/*
 * Drives the department, staff, password and staff-to-department pages with a logged-in admin
 * WebClient, then checks the rows those pages wrote through Database. Each test seeds its own rows
 * under ids such as d1 or s1 to s5, because every test shares one database. The tests rely on
 * seeded data: an admin staff with Id '1', code admin and password 123, who belongs to department
 * '1' (信息科). One test changes that password and sets it back in a finally block, so later log-ins
 * with 123 keep working.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prisavia.Common.UI;
using Prisavia.Ormapping;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using Xunit;

namespace WebView.Tests
{
    /// <summary>Departments and staff.</summary>
    public class DeptStaffTests
    {

        /// <summary>
        /// Inserts an active staff member (State 1, OrderNum 5, empty password) of the test unit.
        /// When a department is given, it also adds a StaffDept row that reuses the staff id as its
        /// own id, so a test can find that link row by the same id, as the s4 check does.
        /// </summary>
        private static void AddStaff(string id, string code, string name, string deptId)
        {
            Database.Execute("insert into \"Staff\" (\"Id\", \"Code\", \"Name\", \"Psw\", \"HosCode\", \"State\", \"OrderNum\") " +
                "values (@p0, @p1, @p2, '', '5282000001', 1, 5)", id, code, name);
            if (deptId != null)
                Database.Execute("insert into \"StaffDept\" (\"Id\", \"StaffId\", \"DeptId\") values (@p0, @p0, @p1)", id, deptId);
        }

        [Fact]
        public void DepartmentListRefusesAdminAndStaffedDepartmentsAndDeletesEmptyOnes()
        {
            // d1 gets a staff member and d2 stays empty, which sets up the three delete outcomes
            // the page distinguishes.
            Database.Execute("insert into \"Department\" (\"Id\", \"Code\", \"Name\", \"HosCode\", \"ParentId\", \"OrderNum\", \"State\") values " +
                "('d1', '101', '有人科', '5282000001', '0', 2, 1), ('d2', '102', '空科', '5282000001', '0', 3, 1)");
            AddStaff("s1", "d1s", "科员", "d1");
            var client = LoginTests.Admin();
            var page = client.Get("department/AddDept.aspx");
            // 信息科 is the admin's department, so the page refuses to delete it before it ever looks
            // at the other staff.
            Assert.Contains("alert(\"不能删除超级管理员所在的部门！\");", client.Post(page, eventTarget: page.RowLink("信息科", "删除")).Html);
            Assert.Contains("alert(\"请删除科室所属用户再删除科室！\");", client.Post(page, eventTarget: page.RowLink("有人科", "删除")).Html);
            var deleted = client.Post(page, eventTarget: page.RowLink("空科", "删除"));
            Assert.Contains("alert(\"删除成功！\");", deleted.Html);
            // A department with no staff is actually removed, not just hidden.
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Department\" where \"Id\" = 'd2'"));
            // The edit link opens DeptSetup in a floating div and passes the department id in the
            // query string.
            Assert.Contains("ShowFloatDiv(\"/department/DeptSetup.aspx?id=d1\"", client.Post(page, eventTarget: page.RowLink("有人科", "修改")).Html);
        }

        [Fact]
        public void DepartmentEditFillsCodesFromTheNameAndSaves()
        {
            var client = LoginTests.Admin();
            var page = client.Get("department/DeptSetup.aspx");
            // Posting with txbName as the event target fires the name's postback, which fills in
            // the pinyin and Wubi fields. Each expected letter is the upper-case first letter of a
            // character's code in the configured dictionaries.
            page = client.Post(page, new Dictionary<string, string> { { "txbName", "内科" } }, eventTarget: "txbName");
            Assert.Equal("NK", page.Fields()["txbPYCode"]);
            Assert.Equal("MT", page.Fields()["txbWBCode"]);
            Assert.Contains("alert('保存成功！')", client.Post(page, new Dictionary<string, string> { { "txbCode", "201" } }, "btnSave").Html);
            string id = (string)Database.Scalar("select \"Id\" from \"Department\" where \"Code\" = '201'");
            // No sort number was entered, so the saved department gets OrderNum 999.
            Assert.Equal(999, Database.Scalar("select \"OrderNum\" from \"Department\" where \"Id\" = @p0", id));

            var edit = client.Get("department/DeptSetup.aspx?id=" + id);
            Assert.Equal("内科", edit.Fields()["txbName"]);
            // Ticking the sub-department option and choosing parent '1' must store ParentId '1'
            // along with the new sort number.
            client.Post(edit, new Dictionary<string, string> { { "txbSortNo", "7" }, { "isSubDept", "isSubDept" }, { "sub", "isSubDept" }, { "ddlParentTitle", "1" } }, "btnSave");
            Assert.Equal(7, Database.Scalar("select \"OrderNum\" from \"Department\" where \"Id\" = @p0", id));
            Assert.Equal("1", Database.Scalar("select \"ParentId\" from \"Department\" where \"Id\" = @p0", id));
        }

        [Fact]
        public void StaffListRefusesTheSuperAdminAndStaffStillInADepartment()
        {
            // s2 is in department '1' and s3 is in no department, so only s3 can be deleted.
            AddStaff("s2", "m2", "在科人员", "1");
            AddStaff("s3", "m3", "无科人员", null);
            var client = LoginTests.Admin();
            var page = client.Get("Manager.aspx");
            // Matches any of three attribute orders for a disabled edit control, because the
            // markup order of disabled, CommandName and value can vary.
            Assert.Matches("disabled=\"disabled\"[^>]*CommandName|<input[^>]*disabled=\"disabled\"[^>]*value=\"修改\"|<input[^>]*value=\"修改\"[^>]*disabled", page.Html);
            Assert.Contains("alert(\"不能删除超级管理员！\");", client.Post(page, eventTarget: page.RowLink("管理员", "删除")).Html);
            Assert.Contains("alert(\"请先删除员工与科室的对应关系!\");", client.Post(page, eventTarget: page.RowLink("在科人员", "删除")).Html);
            // s3 has no StaffDept row, so the delete goes through and the row disappears.
            client.Post(page, eventTarget: page.RowLink("无科人员", "删除"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Staff\" where \"Id\" = 's3'"));
        }

        [Fact]
        public void StaffEditAddsRefusesUsedCodeUploadsAndResetsPassword()
        {
            var client = LoginTests.Admin();
            var page = client.Get("Staff.aspx");
            page = client.Post(page, new Dictionary<string, string> { { "txbName", "张三" } }, eventTarget: "txbName");
            Assert.Equal("ZS", page.Fields()["txbPYCode"]);
            // A non-integer order number is refused before saving. The next post clears the field
            // to show that an empty order number is accepted.
            var values = new Dictionary<string, string> { { "txbCode", "zs" }, { "txbPsw", "abc" }, { "ccalInDate", "2026-01-05" }, { "txbOrderNum", "第一" } };
            Assert.Contains("alert('顺序号必须是整数！');", client.Post(page, values, "button").Html);
            values["txbOrderNum"] = "";
            Assert.Contains("alert('保存成功！')", client.Post(page, values, "button").Html);
            // The stored password is the ShaText hash of the typed text, not the text itself.
            Assert.Equal(CommonFunction.ShaText("abc"), Database.Scalar("select \"Psw\" from \"Staff\" where \"Code\" = 'zs'"));
            // Posting the same values again is refused because code zs now exists.
            Assert.Contains("该用户代码已使用，请重新输入！", client.Post(page, values, "button").Html);
            Assert.Equal(new System.DateTime(2026, 1, 5), Database.Scalar("select \"InDate\" from \"Staff\" where \"Code\" = 'zs'"));
            // A staff member saved without an in-date; the checks below show that no minimum date
            // is stored or displayed for them.
            var noDate = new Dictionary<string, string> { { "txbName", "赵六" }, { "txbCode", "zhao6" }, { "txbPsw", "abc" } };
            Assert.Contains("alert('保存成功！')", client.Post(client.Get("Staff.aspx"), noDate, "button").Html);
            string zhao = (string)Database.Scalar("select \"Id\" from \"Staff\" where \"Code\" = 'zhao6'");
            Assert.Equal("", client.Get("Staff.aspx?id=" + zhao).Fields()["ccalInDate"]);
            // The staff list must not show a year 0001 for the missing in-date.
            Assert.DoesNotContain("0001", client.Get("Manager.aspx").Text("SmartGridViewA1"));

            string id = (string)Database.Scalar("select \"Id\" from \"Staff\" where \"Code\" = 'zs'");
            var edit = client.Get("Staff.aspx?id=" + id);
            // Uploads the bytes "png" as photo.png through the Pic$File0 field. The saved name is
            // put into txbPicPath and also shown in lblPicPath.
            var uploaded = client.PostFile(edit, "Pic$File0", "photo.png", Encoding.ASCII.GetBytes("png"), "btnUpFile");
            string saved = uploaded.Fields()["txbPicPath"];
            Assert.EndsWith(".png", saved);
            Assert.Contains("上传后文件名为：" + saved, uploaded.Text("lblPicPath"));
            // The folder under the checkout root where uploaded pictures land, used to read the
            // first file back.
            string folder = System.IO.Path.Combine(Database.Root, "src", "WebView", "UpDataFile");
            // a second picture in the same second gets a name of its own and leaves the first
            var second = client.PostFile(edit, "Pic$File0", "side.png", Encoding.ASCII.GetBytes("side"), "btnUpFile").Fields()["txbPicPath"];
            Assert.NotEqual(saved, second);
            // The first upload's content is still intact after the second upload.
            Assert.Equal("png", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, saved)));
            // A file with a non-picture extension is refused, and the picture path field comes
            // back empty.
            var notPicture = client.PostFile(edit, "Pic$File0", "notes.txt", Encoding.ASCII.GetBytes("txt"), "btnUpFile");
            Assert.Contains("alert('只能上传图片文件（jpg、jpeg、gif、png、bmp）！');", notPicture.Html);
            Assert.Equal("", notPicture.Fields()["txbPicPath"]);

            // The reset button sets the password back to the hash of 123.
            client.Post(edit, button: "btnReset");
            Assert.Equal(CommonFunction.ShaText("123"), Database.Scalar("select \"Psw\" from \"Staff\" where \"Id\" = @p0", id));
        }

        [Fact]
        public void PasswordChangeChecksOldAndRepeatedPasswords()
        {
            var client = LoginTests.Admin();
            var page = client.Get("staff/PwdEdit.aspx");
            Assert.Equal("admin", page.Text("lblCode"));
            // A wrong old password is refused before the new passwords are compared.
            Assert.Contains("alert(\"输入旧密码错误！\");", client.Post(page, new Dictionary<string, string> { { "txbOPsw", "x" } }, "btnSave").Html);
            // The old password is correct, but the new password and its confirmation differ.
            var mismatch = new Dictionary<string, string> { { "txbOPsw", "123" }, { "txbPsw", "456" }, { "txbCPsw", "457" } };
            Assert.Contains("alert(\"两次输入密码不一样！\");", client.Post(page, mismatch, "btnSave").Html);
            mismatch["txbCPsw"] = "456";
            Assert.Contains("alert(\"更改成功！\");", client.Post(page, mismatch, "btnSave").Html);
            // Logging in with the new password proves the change was stored.
            try
            {
                var login = LoginTests.TypeUser(new WebClient(), "admin");
                Assert.EndsWith("/Index.aspx", new WebClient().Post(login, new Dictionary<string, string> { { "PassWord", "456" } }, "btnEnter").Uri.AbsolutePath);
            }
            finally
            {
                // Always sets the admin's password back to the hash of 123, because the other
                // tests log in with it.
                Database.Execute("update \"Staff\" set \"Psw\" = @p0 where \"Id\" = '1'", CommonFunction.ShaText("123"));
            }
        }

        [Fact]
        public void StaffByDepartmentRefusesTheSuperAdminRowAndDeletesOthers()
        {
            AddStaff("s4", "m4", "科室成员", "1");
            var client = LoginTests.Admin();
            var page = client.Get("SubSystem/StaffDept.aspx");
            // Filtering by name with the name checkbox ticked leaves only the matching row, so the
            // admin row is not listed.
            page = client.Post(page, new Dictionary<string, string> { { "chkName", "on" }, { "txbName", "科室成员" } }, "btnView");
            Assert.DoesNotContain(">管理员<", page.Html);
            client.Post(page, eventTarget: page.RowLink("科室成员", "删除"));
            // The StaffDept row that AddStaff created under id s4 is removed.
            Assert.Equal(0L, Database.Scalar("select count(*) from \"StaffDept\" where \"Id\" = 's4'"));

            page = client.Get("SubSystem/StaffDept.aspx");
            // Unfiltered, the list includes the admin's row, and deleting it is refused.
            Assert.Contains("alert(\"不能删除超级管理员所在的部门！\");", client.Post(page, eventTarget: page.RowLink("管理员", "删除")).Html);
            // The edit button opens department selection for department '1' in a floating div.
            Assert.Contains("ShowFloatDiv(\"/SubSystem/SelectDept.aspx?DeptId=1\"", client.Post(page, button: "btnEdit").Html);
        }

        [Fact]
        public void AssigningStaffToADepartmentKeepsTheSuperAdmin()
        {
            AddStaff("s5", "m5", "新成员", null);
            var client = LoginTests.Admin();
            var page = client.Get("SubSystem/SelectDept.aspx?DeptId=1");
            // The admin already appears among the department's selected staff.
            Assert.Contains(page.Options("lsbSName"), o => o.Value == "管理员");
            page = client.Post(page, new Dictionary<string, string> { { "lsbName", "s5" } }, "btnSelect");
            // Removes every selected entry and then adds s5 back. Saving must still keep the
            // admin's link to department '1', as the second count shows.
            page = client.Post(page, button: "btnDelAll");
            page = client.Post(page, new Dictionary<string, string> { { "lsbName", "s5" } }, "btnSelect");
            Assert.Contains("alert('添加成功！');", client.Post(page, button: "button").Html);
            Assert.Equal(1L, Database.Scalar("select count(*) from \"StaffDept\" where \"DeptId\" = '1' and \"StaffId\" = 's5'"));
            Assert.Equal(1L, Database.Scalar("select count(*) from \"StaffDept\" where \"DeptId\" = '1' and \"StaffId\" = '1'"));

            // the setting it looks up: a condition on null finds the rows that hold no value
            Database.Execute("insert into \"SysConfig\" (\"Id\", \"ParameterCode\") values ('c9', 'NoValue')");
            string none = null;
            // Single throws unless exactly one SysConfig row has a null ParameterValue, so this
            // holds only while every other row holds a value.
            Assert.Equal("c9", new SysConfigEntity().GetEntities(c => c.ParameterValue == none).Single().Id);
            Database.Execute("delete from \"SysConfig\" where \"Id\" = 'c9'");
        }

        [Fact]
        public void EntityFacadeProxyWritesStaffAndDepartments()
        {
            var proxy = new EntityFacadeProxy();
            var staff = new HspStaffEntity { Code = "px", Name = "代理", HosCode = "5282000001", State = 1 };
            proxy.AddHspStaffEntity(staff);
            string staffId = (string)Database.Scalar("select \"Id\" from \"Staff\" where \"Code\" = 'px'");
            Database.Execute("insert into \"Department\" (\"Id\", \"Name\", \"HosCode\") values ('pd', '代理科', '5282000001')");
            Database.Execute("insert into \"StaffDept\" (\"Id\", \"StaffId\", \"DeptId\") values ('psd', @p0, '1')", staffId);
            // The update sets only Id and DeptId. The next check shows that StaffId keeps its old
            // value instead of being cleared.
            proxy.UpdateStfDept(new StaffDeptEntity { Id = "psd", DeptId = "pd" });
            Assert.Equal("pd", Database.Scalar("select \"DeptId\" from \"StaffDept\" where \"Id\" = 'psd'"));
            Assert.Equal(staffId, Database.Scalar("select \"StaffId\" from \"StaffDept\" where \"Id\" = 'psd'"));
            // The link row is deleted directly before the proxy deletes the department and the
            // staff member.
            Database.Execute("delete from \"StaffDept\" where \"Id\" = 'psd'");
            proxy.DelHspDept(new HspDepartmentEntity { Id = "pd" });
            proxy.DelHspStaff(new HspStaffEntity { Id = staffId });
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Department\" where \"Id\" = 'pd'"));
            Assert.Equal(0L, Database.Scalar("select count(*) from \"Staff\" where \"Code\" = 'px'"));
        }
    }
}
