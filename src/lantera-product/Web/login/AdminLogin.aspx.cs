/*
 * Admin login page. On first load it settles the unit from one of three sources: an encoded id
 * query value, which it resolves and saves to the login cookie; the fixed literal that enables the
 * unit dropdown; or a cookie saved earlier. When none is available it stops with a message. Typing
 * a user code loads that user's name, departments and roles for the chosen unit. Entering checks
 * the password, writes staff, department, role, admin flag and permission lists to session,
 * refreshes the cookie and redirects to Index.aspx. Changing the unit clears the user fields, so
 * departments and roles always belong to the current unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Prisavia.Common.UI;
using Prisavia.Utilities;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
 
namespace WebView.login
{
    public partial class AdminLogin : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request["id"] != null)
                {
                    // An id parameter that is present but empty ends the response with the
                    // message.
                    if (!string.IsNullOrEmpty(Request["id"]))
                    {
                        // Only this literal enables ddlHos here; any other value is treated as an
                        // encoded unit code.
                        if (Request["id"] == "prisavia1234")
                        ddlHos.Enabled=true;
                        else
                        {
                            try
                            {
                                 // The id is passed through Jiema64 and then HosCodeChange before
                                 // lookup. Any exception in decoding or lookup ends with the same
                                 // message.
                                 string hosCode = Request["id"].Jiema64();
                                 hosCode = hosCode.HosCodeChange();
                                HosCodeEntity entity = this.CallRemote<HosCodeEntity>(p => this.GeneralFacadeProxy.GetUnitsById(hosCode));
                                // A null entity writes no cookie and lets loading continue.
                                if (entity != null)
                                {
                                    if (!string.IsNullOrEmpty(entity.Id))
                                    {
                                        // Saves the unit id under the HosCode key so the
                                        // CookieLoad below can preselect it in ddlHos.
                                        CookieHelp.CookieLogin("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", new string[] { "{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode" }, new string[] { entity.Id });
                                    }
                                    else
                                    {
                                        Response.Write("请设置单位编码！");
                                        Response.End();
                                    }
                                }
                            }
                            catch 
                            {
                                Response.Write("请设置单位编码！");
                                Response.End();
                            }
                        }
                    }
                    else
                    {
                        Response.Write("请设置单位编码！");
                        Response.End();
                    }
                }
                else
                {
                    // With no id parameter, a login is allowed only when HosCode is set or the
                    // cookie already holds a unit.
                    if (string.IsNullOrEmpty(HosCode))
                    {
                        CookieUser cu = CookieHelp.CookieLoad("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", "{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode");
                        if (string.IsNullOrEmpty(cu.KeyValues))
                        {
                            Response.Write("请设置单位编码！");
                            Response.End();
                        }
                    }
                }
                SetFocus(UserCode);
                // BindData must fill ddlHos before the cookie value is assigned as its selection.
                BindData();
                ddlHos.SelectedValue = CookieHelp.CookieLoad("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", "{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode").KeyValues;    
                // Convert.ToBoolean gives false for a null string and throws for any text other
                // than true or false. The cookie must therefore hold the Boolean.ToString output
                // that btnEnter_Click writes.
                CheckBoxA1.Checked = Convert.ToBoolean(CookieHelp.CookieLoad("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", "{BE048655-95AF-47bb-B725-2F4ECC9C5EB6}PasswordCheck").KeyValues);
                CheckBoxA2.Checked = Convert.ToBoolean(CookieHelp.CookieLoad("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", "{9AE37013-9573-44e6-A211-76F5100D91DE}FingerCheck").KeyValues);
            }
        }

        /// <summary>
        /// Overridden with an empty body, so PageBase_Load does nothing on this page.
        /// </summary>
        protected override void PageBase_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Column 0 becomes the value and column 1 the text. ListItem equality compares both, so
        /// repeated rows or repeated calls add no duplicates.
        /// </summary>
        public void BindData()
        {
            DataTable dt = GeneralFacadeProxy.GetAllHosCode();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem item = new ListItem();
                item.Value = dt.Rows[i][0].ToString();
                item.Text = dt.Rows[i][1].ToString();
                if (!ddlHos.Items.Contains(item))
                {
                    ddlHos.Items.Add(item);
                }
            }

            ddlHos.DataBind();
        }

        protected void btnClose_Click(object sender, EventArgs e)
        {
            PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "window.close();");
        }

        protected void UserCode_TextChanged(object sender, EventArgs e)
        {
            ddlRole.Items.Clear();
            ddlDept.Items.Clear();

            // Both lists are cleared first, so an unknown code leaves them empty.
            DataTable dt = GeneralFacadeProxy.GetStaffNameByCode(UserCode.Text.Trim(), ddlHos.SelectedItem.Value);

            if (dt.Rows.Count != 0)
            {
                // The name is taken from the first column of the first matching row.
                UserName.Text = dt.Rows[0][0].ToString();

                DataTable dtDepts = GeneralFacadeProxy.GetStfDeptsByCode(UserCode.Text.Trim(), ddlHos.SelectedValue);

                for (int i = 0; i < dtDepts.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    // The value packs "Id;Code", for example "7;D01". btnEnter_Click splits it
                    // into DeptId "7" and DeptCode "D01".
                    item.Value = dtDepts.Rows[i]["Id"].ToString() + ";" + dtDepts.Rows[i]["Code"].ToString();
                    item.Text = dtDepts.Rows[i]["Name"].ToString();
                    ddlDept.Items.Add(item);
                }

                ddlDept.DataBind();

                DataTable dtRole = GeneralFacadeProxy.GetStfRoleByCode(UserCode.Text.Trim(), ddlHos.SelectedValue);

                for (int i = 0; i < dtRole.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    // Same "Id;Code" packing as departments, split the same way at login.
                    item.Value = dtRole.Rows[i]["Id"].ToString() + ";" + dtRole.Rows[i]["Code"].ToString();
                    item.Text = dtRole.Rows[i]["Name"].ToString();
                    ddlRole.Items.Add(item);
                }

                ddlRole.DataBind();
            }
            else
            {
                // With no matching staff, the department and role lists stay empty, so
                // btnEnter_Click refuses the login.
                UserName.Text = "";
            }

            PassWord.Focus();
        }

        protected void btnEnter_Click(object sender, EventArgs e)
        {
            // A list control's Text is its selected value, which is empty when the list has no
            // items. Both lists must therefore be filled.
            if (ddlDept.Text != "" && ddlRole.Text != "")
            {
                // A null result means the user code, password and unit did not match.
                StaffEntity entity = this.PermissionFacadeProxy.CheckPsw(LogOnType, UserCode.Text.Trim(), PassWord.Text.Trim(), ddlHos.SelectedValue);

                if (entity != null)
                {
                    Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] = ddlHos.SelectedValue;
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
                    // Only a State of 101 marks the user as admin; every other state stores false.
                    if (entity.State.ToString() == "101")
                        Session["{B1424016-F755-4223-9388-2C7FE92172CE}IsAdmin"] = true;
                    else
                        Session["{B1424016-F755-4223-9388-2C7FE92172CE}IsAdmin"] = false;

                    DataTable permDt = this.PermissionFacadeProxy.GetRolePerms(PermissionType, RoleId, HosCode);
                    DataTable allPermDt = this.PermissionFacadeProxy.GetAllPerms(PermissionType, HosCode);

                    int allRows = allPermDt.Rows.Count;
                    int permRows = permDt.Rows.Count;
                    List<string> allPerm = new List<string>();
                    for (int i = 0; i < allRows; i++)
                    {
                        string code = allPermDt.Rows[i]["Code"].ToString();
                        // DataRow values that are DBNull give an empty string, so rows with a null
                        // or empty code are skipped too.
                        if (code != "")
                            allPerm.Add(code);
                    }

                    List<string> userPerm = new List<string>();
                    for (int i = 0; i < permRows; i++)
                    {
                        string code = permDt.Rows[i]["Code"].ToString();
                        if (code != "")
                            userPerm.Add(code);
                    }

                    Session["{88333215-E188-4a7d-B587-4803726562E8}AllPerm"] = allPerm;
                    Session["{F9F330FB-D096-43d1-8E8E-65285C39AB56}UserPerm"] = userPerm;

                    //保存cookie信息
                    string[] key = { "{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode", "{BE048655-95AF-47bb-B725-2F4ECC9C5EB6}PasswordCheck", "{9AE37013-9573-44e6-A211-76F5100D91DE}FingerCheck" };
                    // Checkbox states are stored as "True" or "False", which Page_Load reads back
                    // with Convert.ToBoolean.
                    string[] value = { ddlHos.SelectedValue, CheckBoxA1.Checked.ToString(), CheckBoxA2.Checked.ToString() };
                    CookieHelp.CookieLogin("{99533DB4-D449-4c48-9110-B7F9FDD0004D}AdminLogin", key, value);

                    // Both the parameter name and the RoleId value pass through Bianma64 before
                    // redirecting.
                    Response.Redirect("../Index.aspx?" + "roleId".Bianma64() + "=" + RoleId.Bianma64());
                }
                else
                {
                    // On failure the page stays, with the entered unit, user and lists unchanged.
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "alert('密码错误，请重新输入');");
                    PassWord.Focus();
                }
            }
            else
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "alert('部门或角色不能为空！');");
            }
        }

        /// <summary>
        /// Clears user, department and role fields because they were loaded for the previous unit.
        /// </summary>
        protected void ddlHos_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserCode.Text = "";
            UserName.Text = "";
            ddlDept.Items.Clear();
            ddlRole.Items.Clear();
        }
    }
}
