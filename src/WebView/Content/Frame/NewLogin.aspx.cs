/*
 * Runs a login form where the user picks a medical institution and a subsystem, types a staff code
 * and then picks one of that staff member's departments and roles. Page_Load fills the institution
 * and subsystem lists on the first request. txtUserCode_TextChanged loads the department and role
 * lists for the staff code within the chosen institution. btnLogin_Click checks the password and
 * checks the chosen department and role against freshly loaded data. It then stores identity,
 * selections and permission codes in session and redirects to Main.aspx. Department, role and
 * subsystem list values are "Id;Code" pairs that are split back apart at login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
using System.Web.UI.HtmlControls;
using System.Data;

namespace WebView.Content.Frame
{
    public partial class NewLogin : FunctionPage
    {
        /// <summary>
        /// Created lazily by the PermissionFacadeProxy property, so a request that never uses it
        /// never constructs it.
        /// </summary>
        private PermissionFacadeProxy _permissionFacadeProxy;
        private Prisavia.Common.UI.GeneralFacadeProxy _generalFacadeProxy;

        /// <summary>
        /// The first access creates the proxy. Later accesses on the same page object reuse that
        /// instance.
        /// </summary>
        protected PermissionFacadeProxy PermissionFacadeProxy
        {
            get
            {
                if (_permissionFacadeProxy == null)
                {
                    _permissionFacadeProxy = new PermissionFacadeProxy();
                }
                return _permissionFacadeProxy;
            }
        }
        protected Prisavia.Common.UI.GeneralFacadeProxy GeneralFacadeProxy
        {
            get
            {
                if (_generalFacadeProxy == null)
                {
                    _generalFacadeProxy = new Prisavia.Common.UI.GeneralFacadeProxy();
                }
                return _generalFacadeProxy;
            }
        }

        /// <summary>
        /// The lists are bound only on the first request, because rebinding on a postback would
        /// reset the institution and subsystem the user already selected.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
                BindDropDown();
        }

        /// <summary>
        /// 绑定系统，医疗机构下拉框
        /// </summary>
        private void BindDropDown()
        {
            // 绑定医疗机构下拉框
            List<HosCodeEntity> listHosCode = this.CallRemote(_ => new GeneralFacade().GetAllHosCodeList());
            // Items show HosName but carry Id. That Id is the hosCode later passed to the staff,
            // department, role and permission lookups.
            ddlHosCode.DataSource = listHosCode;
            ddlHosCode.DataTextField = "HosName";
            ddlHosCode.DataValueField = "Id";
            ddlHosCode.DataBind();

            // 绑定系统下拉框
            List<Prisavia.Utilities.SubsystemEntity> listSys = this.CallRemote(_ => new GeneralFacade().GetSubsysInfo(null, null, "ERP", 1));

            // Rewrites SubsysCode as "Id;SubsysCode" so one list value carries both parts. For
            // example, Id "7" with code "A1" becomes "7;A1", and btnLogin_Click later stores "7"
            // as the subsystem id and "A1" as its code.
            foreach (Prisavia.Utilities.SubsystemEntity entity in listSys)
            {
                entity.SubsysCode = entity.Id + ";" + entity.SubsysCode;
            }

            ddlSystem.DataSource = listSys;
            ddlSystem.DataTextField = "SubsysName";
            ddlSystem.DataValueField = "SubsysCode";
            ddlSystem.DataBind();
        }

        /// <summary>
        /// Both lists are cleared first so one user's departments and roles never remain after the
        /// code changes. If the staff lookup finds no rows, the code box is blanked and the lists
        /// stay empty, which makes btnLogin_Click show the empty-selection message. Focus moves to
        /// the password box in either case.
        /// </summary>
        protected void txtUserCode_TextChanged(object sender, EventArgs e)
        {
            ddlRole.Items.Clear();
            ddlDept.Items.Clear();
            string hosCode = ddlHosCode.SelectedValue;
            DataTable table = GeneralFacadeProxy.GetStaffNameByCode(txtUserCode.Text.Trim(),hosCode);
            if (table.Rows.Count != 0)
            {
                DataTable table1 = GeneralFacadeProxy.GetStfDeptsByCode(txtUserCode.Text.Trim(), hosCode);

                int i = 0;
                for (; i < table1.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    // Builds the value in the same "Id;Code" form that ContainsItemValue rebuilds
                    // during login validation.
                    item.Value = table1.Rows[i]["Id"].ToString() + ";" + table1.Rows[i]["Code"].ToString();
                    item.Text = table1.Rows[i]["Name"].ToString();
                    ddlDept.Items.Add(item);
                }
                ddlDept.DataBind();
                DataTable table2 = GeneralFacadeProxy.GetStfRoleByCode(txtUserCode.Text.Trim(), hosCode);

                i = 0;
                for (; i < table2.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Value = table2.Rows[i]["Id"].ToString() + ";" + table2.Rows[i]["Code"].ToString();
                    item.Text = table2.Rows[i]["Name"].ToString();
                    ddlRole.Items.Add(item);
                }
                ddlRole.DataBind();
            }
            else
            {
                txtUserCode.Text = "";
            }
            txtPasswd.Focus();
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // DropDownList.Text returns the selected value, so this is empty when a list has no
            // items, for example after an unknown staff code.
            if ((ddlDept.Text != "") && (ddlRole.Text != ""))
            {
                // A null result means the code and password did not match for the selected
                // institution.
                Prisavia.Utilities.StaffEntity entity = PermissionFacadeProxy.CheckPsw("", txtUserCode.Text.Trim(), txtPasswd.Text.Trim(), ddlHosCode.SelectedValue);
                if (entity != null)
                {
                    // Reloads this staff member's departments and roles and compares them with the
                    // posted selections. A value that is not among these rows for the institution
                    // is refused.
                    DataTable staffDepts = GeneralFacadeProxy.GetStfDeptsByCode(txtUserCode.Text.Trim(), ddlHosCode.SelectedValue);
                    DataTable staffRoles = GeneralFacadeProxy.GetStfRoleByCode(txtUserCode.Text.Trim(), ddlHosCode.SelectedValue);
                    if (!ContainsItemValue(staffDepts, ddlDept.SelectedItem.Value) || !ContainsItemValue(staffRoles, ddlRole.SelectedItem.Value))
                    {
                        Alert("部门或角色无效，请重新选择!");
                        return;
                    }
                    // The session entries below are written only after both checks pass.
                    // Department, role and subsystem ids and codes come from splitting their
                    // "Id;Code" values at index 0 and index 1.
                    Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] = ddlHosCode.SelectedValue;
                    Session["{128B077E-AF32-4547-81E3-884768CFF37C}StaffId"] = entity.Id;
                    Session["{31F2E757-9763-4bce-9F2E-449368963D4D}StaffName"] = entity.Name;
                    Session["{0542A8C9-BE0A-4bf5-BBD3-F4C3BA1D0E3C}StaffCode"] = entity.Code;
                    Session["{E869F41B-2018-4cc8-BFF4-F2F1A3714E11}StaffEntity"] = entity;
                    Session["{E2F32EFF-B83D-47e8-B787-44E80EF65A53}DeptName"] = ddlDept.SelectedItem.Text;
                    Session["{E8073BDD-24AB-486d-BA49-7F62D5ED6529}DeptId"] = ddlDept.SelectedItem.Value.Split(';')[0];
                    Session["{EF24AABB-7703-4ae9-93B8-F9F72D34250B}DeptCode"] = ddlDept.SelectedItem.Value.Split(';')[1];
                    Session["{C4D50C37-939B-4118-929F-1EBE82F2FE79}RoleName"] = ddlRole.SelectedItem.Text;
                    Session["{ACC90405-88B9-4b08-A2B6-CF575344CB50}RoleId"] = ddlRole.SelectedItem.Value.Split(';')[0];
                    Session["{E0E96DB8-536E-405e-AB68-A5610B74F47C}RoleCode"] = ddlRole.SelectedItem.Value.Split(';')[1];
                    // The staff State value is stored as its string form under the IsAdmin key.
                    Session["{B1424016-F755-4223-9388-2C7FE92172CE}IsAdmin"] = entity.State.ToString();
                    Session["{EF4702EC-2F15-4E47-B9B6-8D3A60D06194}SubsystemId"] = ddlSystem.SelectedItem.Value.Split(';')[0];
                    Session["{6E467686-7E77-4F0E-9D9D-3029F1042F63}SubsystemCode"] = ddlSystem.SelectedItem.Value.Split(';')[1];
                    Session["{B0841F1D-CFF8-4026-86CD-6CA37C2D445C}SubsystemName"] = ddlSystem.SelectedItem.Text;
                    //保存角色权限
                    DataTable permDt = PermissionFacadeProxy.GetRolePerms("", Session["{ACC90405-88B9-4b08-A2B6-CF575344CB50}RoleId"] as string, Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] as string);
                    //保存系统权限
                    DataTable allPermDt = PermissionFacadeProxy.GetAllPerms("", Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] as string);
                    // Both loops collect Code values and skip empty ones, keeping duplicates.
                    // AllPerm ends up with every permission code for the institution, and UserPerm
                    // with the codes granted to the selected role.
                    int allRows = allPermDt.Rows.Count, permRows = permDt.Rows.Count;
                    List<string> allPerms = new List<string>();
                    for (int i = 0; i < allRows; i++)
                    {
                        string permCode = allPermDt.Rows[i]["Code"].ToString();
                        if (permCode != "")
                            allPerms.Add(permCode);
                    }
                    List<string> userPerms = new List<string>();
                    for (int j = 0; j < permRows; j++)
                    {
                        string permCode = permDt.Rows[j]["Code"].ToString();
                        if (permCode != "")
                            userPerms.Add(permCode);
                    }
                    Session["{88333215-E188-4a7d-B587-4803726562E8}AllPerm"] = allPerms;
                    Session["{F9F330FB-D096-43d1-8E8E-65285C39AB56}UserPerm"] = userPerms;
                    // The redirect comes after every session entry is written, so Main.aspx sees a
                    // complete login.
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
        /// Rebuilds "Id;Code" for each row and compares it exactly with the posted value. An empty
        /// table returns false.
        /// </summary>
        private static bool ContainsItemValue(DataTable table, string value)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row["Id"].ToString() + ";" + row["Code"].ToString() == value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps the message in an alert script block registered under the fixed key
        /// "AlertMessage". A second Alert in the same request with the same type and key is
        /// ignored.
        /// </summary>
        private void Alert(string msg)
        {
            string js = "<script language=\"javascript\" type=\"text/javascript\"> ";
            js += System.Environment.NewLine;
            js += "alert(\"" + msg + "\");";
            js += System.Environment.NewLine;
            js += "</script>";
            js += System.Environment.NewLine;

            this.ClientScript.RegisterClientScriptBlock(this.GetType(),
            "AlertMessage", js);
        }
    }
}
