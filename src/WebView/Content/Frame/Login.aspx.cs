/*
 * Handles staff login. The first load fills the hospital and subsystem drop-downs. Entering a user
 * code loads that user's departments and roles into drop-downs whose values have the form
 * "Id;Code". On login the password is checked and the posted department and role are verified
 * again against freshly fetched lists. The page then writes staff, department, role, subsystem and
 * permission-code data into session under GUID-prefixed keys and redirects to Main.aspx. The
 * "Id;Code" format is shared by the list building, ContainsItem and the Split(';') reads, so all
 * three must change together.
 */
using System;
using System.Collections.Generic;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using System.Data;
using System.Web.UI.WebControls;
using Prisavia.Utilities;
using Prisavia.His.Utilities;

namespace WebView.Content.Frame
{
    public partial class Login : FunctionPage
    {
        /// <summary>
        /// Backing field for the lazily created proxy below. A new page instance is made per
        /// request, so each request starts with null.
        /// </summary>
        private PermissionFacadeProxy _permissionFacadeProxy;

        protected PermissionFacadeProxy PermissionFacadeProxy
        {
            // Created on first access and then reused for the rest of this request.
            get { return _permissionFacadeProxy ?? (_permissionFacadeProxy = new PermissionFacadeProxy()); }
        }

        private GeneralFacadeProxy _generalFacadeProxy;

        protected GeneralFacadeProxy GeneralFacadeProxy
        {
            get { return _generalFacadeProxy ?? (_generalFacadeProxy = new GeneralFacadeProxy()); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                BindDropDown();
        }

        private void BindDropDown()
        {
            //医院编码绑定
            var hosCodeList = this.CallRemote(_ => new GeneralFacade().GetAllHosCodeList());

            ddlHosCode.DataSource = hosCodeList;
            ddlHosCode.DataTextField = "HosName";
            ddlHosCode.DataValueField = "Id";
            ddlHosCode.DataBind();

            //子系统下拉框绑定
            var subSysList = this.CallRemote(_ => new GeneralFacade().GetSubsysInfo(null, null, "ERP", 1));
            // Rewrites each subsystem code in place so the drop-down value carries both parts. For
            // example, Id "5" and code "ERP" become "5;ERP", and btnLogin_Click later splits this
            // back at index 0 and 1.
            foreach (SubsystemEntity subsys in subSysList)
            {
                subsys.SubsysCode = subsys.Id + ";" + subsys.SubsysCode;
            }
            ddlSystem.DataSource = subSysList;
            ddlSystem.DataTextField = "SubsysName";
            ddlSystem.DataValueField = "SubsysCode";
            ddlSystem.DataBind();
        }

        //选择后重新加载部门、角色下拉列表
        protected void txtUserCode_TextChanged(object sender, EventArgs e)
        {
            // Clearing first keeps departments or roles from a previously entered user code out of
            // the lists, even when the new code matches nobody.
            ddlRole.Items.Clear();
            ddlDept.Items.Clear();
            string hosCode = ddlHosCode.SelectedValue;

            DataTable dt = GeneralFacadeProxy.GetStaffNameByCode(txtUserCode.Text.Trim(), hosCode);
            // When no staff row matches the code for the chosen hospital, the code box is emptied
            // and both lists stay empty. btnLogin_Click then stops at its empty-selection check.
            if (dt.Rows.Count != 0)
            {
                //读取有效科室信息下拉框
                DataTable dtDept = GeneralFacadeProxy.GetStfDeptsByCode(txtUserCode.Text.Trim(), hosCode);
                for (int i = 0; i < dtDept.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    // Builds the same "Id;Code" string that ContainsItem compares against, e.g. Id
                    // "12" and Code "NK" give "12;NK".
                    li.Value = dtDept.Rows[i]["Id"].ToString() + ";" + dtDept.Rows[i]["Code"].ToString();
                    li.Text = dtDept.Rows[i]["Name"].ToString();
                    ddlDept.Items.Add(li);
                }
                ddlDept.DataBind();

                //读取有效角色信息下拉框
                DataTable dtRole = GeneralFacadeProxy.GetStfRoleByCode(txtUserCode.Text.Trim(), hosCode);
                for (int i = 0; i < dtRole.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Value = dtRole.Rows[i]["Id"].ToString() + ";" + dtRole.Rows[i]["Code"].ToString();
                    li.Text = dtRole.Rows[i]["Name"].ToString();
                    ddlRole.Items.Add(li);
                }
                ddlRole.DataBind();

            }
            else
            {
                txtUserCode.Text = "";
            }
            // Focus moves to the password box whether or not the user code was found.
            txtPasswd.Focus();
        }

        //登录事件
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // For a DropDownList, Text returns the selected value, which is empty when the list
            // has no items.
            if (ddlDept.Text != "" && ddlRole.Text != "")
            {
                // A null staff object means the code, password and hospital combination was
                // rejected.
                StaffEntity staff = this.PermissionFacadeProxy.CheckPsw("", txtUserCode.Text.Trim(), txtPasswd.Text.Trim(), ddlHosCode.SelectedValue);
                if (staff != null)
                {
                    string userCode = txtUserCode.Text.Trim();
                    string hosCode = ddlHosCode.SelectedValue;
                    // Posted selections come back from the client, so they are checked against
                    // lists fetched again for this user and hospital. A value not among them is
                    // refused before anything is written to session.
                    if (!ContainsItem(GeneralFacadeProxy.GetStfDeptsByCode(userCode, hosCode), ddlDept.SelectedItem.Value)
                        || !ContainsItem(GeneralFacadeProxy.GetStfRoleByCode(userCode, hosCode), ddlRole.SelectedItem.Value))
                    {
                        Alert("部门或角色无效，请重新选择!");
                        return;
                    }
                    ////医院编码
                    Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] = ddlHosCode.SelectedValue;
                    //员工ID
                    Session["{128B077E-AF32-4547-81E3-884768CFF37C}StaffId"] = staff.Id;
                    //员工名称
                    Session["{31F2E757-9763-4bce-9F2E-449368963D4D}StaffName"] = staff.Name;
                    //员工工号
                    Session["{0542A8C9-BE0A-4bf5-BBD3-F4C3BA1D0E3C}StaffCode"] = staff.Code;
                    //员工实体数据
                    Session["{E869F41B-2018-4cc8-BFF4-F2F1A3714E11}StaffEntity"] = staff;
                    //用户所属科室
                    Session["{E2F32EFF-B83D-47e8-B787-44E80EF65A53}DeptName"] = ddlDept.SelectedItem.Text;
                    // Index 0 is the Id and index 1 is the Code of the "Id;Code" value built in
                    // txtUserCode_TextChanged.
                    Session["{E8073BDD-24AB-486d-BA49-7F62D5ED6529}DeptId"] = ddlDept.SelectedItem.Value.Split(';')[0];
                    Session["{EF24AABB-7703-4ae9-93B8-F9F72D34250B}DeptCode"] = ddlDept.SelectedItem.Value.Split(';')[1];
                    //用户所属角色
                    Session["{C4D50C37-939B-4118-929F-1EBE82F2FE79}RoleName"] = ddlRole.SelectedItem.Text;
                    Session["{ACC90405-88B9-4b08-A2B6-CF575344CB50}RoleId"] = ddlRole.SelectedItem.Value.Split(';')[0];
                    Session["{E0E96DB8-536E-405e-AB68-A5610B74F47C}RoleCode"] = ddlRole.SelectedItem.Value.Split(';')[1];
                    //员工是否管理员
                    Session["{B1424016-F755-4223-9388-2C7FE92172CE}IsAdmin"] = staff.State.ToString();
                    //子系统
                    Session["{EF4702EC-2F15-4E47-B9B6-8D3A60D06194}SubsystemId"] = ddlSystem.SelectedItem.Value.Split(';')[0];
                    // The subsystem value was given the same "Id;Code" form in BindDropDown.
                    Session["{6E467686-7E77-4F0E-9D9D-3029F1042F63}SubsystemCode"] = ddlSystem.SelectedItem.Value.Split(';')[1];
                    Session["{B0841F1D-CFF8-4026-86CD-6CA37C2D445C}SubsystemName"] = ddlSystem.SelectedItem.Text;

                    // Reads back the role Id and hospital code just stored. Both were stored as
                    // strings, so the "as string" casts yield the values rather than null.
                    DataTable permDt = PermissionFacadeProxy.GetRolePerms("", Session["{ACC90405-88B9-4b08-A2B6-CF575344CB50}RoleId"] as string, Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] as string);
                    DataTable allPermDt = PermissionFacadeProxy.GetAllPerms("", Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] as string);

                    int allRows = allPermDt.Rows.Count;
                    int permRows = permDt.Rows.Count;

                    List<string> allPerms = new List<string>();
                    // Rows with an empty Code are skipped, so neither list contains blank
                    // permission codes.
                    for (int i = 0; i < allRows; ++i)
                    {
                        string permCode = allPermDt.Rows[i]["Code"].ToString();
                        if (permCode != "")
                            allPerms.Add(permCode);
                    }

                    List<string> userPerms = new List<string>();
                    for (int i = 0; i < permRows; ++i)
                    {
                        string permCode = permDt.Rows[i]["Code"].ToString();
                        if (permCode != "")
                            userPerms.Add(permCode);
                    }

                    // Both the full permission list and the role's permission list are kept for
                    // the session.
                    Session["{88333215-E188-4a7d-B587-4803726562E8}AllPerm"] = allPerms;
                    Session["{F9F330FB-D096-43d1-8E8E-65285C39AB56}UserPerm"] = userPerms;
                    // Redirect ends the response here by default, so nothing after this runs on
                    // success.
                    Response.Redirect("Main.aspx");
                }
                else
                {
                    Alert("密码错误，请重新输入");
                }
            }
            else
            {
                Alert("部门或角色不能为空!");
            }
        }
        

        /// <summary>
        /// Returns true only if some row's Id and Code, joined as "Id;Code", equal the value
        /// exactly. A null table or value gives false.
        /// </summary>
        private static bool ContainsItem(DataTable dt, string value)
        {
            if (dt == null || value == null)
                return false;
            foreach (DataRow row in dt.Rows)
            {
                if (row["Id"].ToString() + ";" + row["Code"].ToString() == value)
                    return true;
            }
            return false;
        }

        private void Alert(string msg)
        {
            string script = "<script language=\"javascript\" type=\"text/javascript\"> " + Environment.NewLine;
            script += "alert(\"" + msg + "\");" + Environment.NewLine;
            script += "</script>" + Environment.NewLine;
            // Registration uses the fixed key "AlertMessage" with this page's type. A second Alert
            // in the same request has the same key and is not added, so only the first message
            // appears.
            ClientScript.RegisterClientScriptBlock(GetType(), "AlertMessage", script);
        }
    }
}
