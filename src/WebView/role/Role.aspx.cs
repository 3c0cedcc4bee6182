/*
 * Lists roles for a chosen hospital unit in a paged grid and handles adding, editing and deleting
 * them. Add and edit open RoleSetup.aspx in a dialog. Every search, page change and delete rebinds
 * the grid from the code, name and unit filters. A delete is refused while a super-admin staff
 * member holds the role or while any staff is still assigned to it.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Common.UI;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using Prisavia.Common.Domain;


namespace WebView.role
{
    public partial class Role : WebViewPageBase
    {      
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dialog container is set up on every request, postbacks included, so the add and
            // edit dialogs can open.
            PageHelp.SetDialogDiv(this);
            if (!IsPostBack)
            {
                // Runs before BindData, because the grid query reads ddlUnit.SelectedValue;
                // postbacks skip both steps so the user's selection is kept.
                InitUnit();
                BindData();
            }
        }

        public void InitUnit()
        {
            // Each related hospital's Id is the option value, and BindData passes that value as
            // HosCode.
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        public void BindData()
        {
            // Code and name are trimmed; blank boxes are sent as empty strings.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("Code", txbCode.Text.Trim());
            dic.Add("Name", txbName.Text.Trim());
            dic.Add("HosCode", ddlUnit.SelectedValue);
            SmartGridViewA1.DataSource = GeneralFacadeProxy.QueryRole(dic);
            SmartGridViewA1.DataBind();
        }

        protected void button_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Box, WrapUrl("RoleSetup.aspx"), 750, 350, true);
        }

        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index is set first and the grid is then rebound, so the new page shows
            // fresh query results.
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            BindData();
        }

        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument carries the role id for both Change and Del.
            var id = e.CommandArgument.ToString();
            //根据角色id 修改角色
            if (e.CommandName == "Change")
            {
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Box, WrapUrl("RoleSetup.aspx?id=" + id), 750, 350, true);
            }
            //根据角色id 删除角色
            if (e.CommandName == "Del")
            {
               // 超级管理员不允许删除
               var admins = GeneralFacadeProxy.GetStaffByState(HosCode);
               // For each super-admin staff member, any staff-role link with this role id blocks
               // the delete and returns before the assignment check.
               if (admins.Count>0)
               {
                  
                   foreach (var admin in admins)
                   {
                       var staffRoleList = GeneralFacadeProxy.GetAllStfRole();
                       int count = staffRoleList.Where(item => item.StaffId == admin.Id && item.RoleId == id).Count();
                       if (count > 0)
                       {
                           PageHelp.ShowMessage(this, PageHelp.MessageControlType.Box, "不能删除超级管理员角色！");
                           return;
                       }
                   }
               }
                //角色已经分配了用户则不能删除，提示先删除员工角色
                var staffRoles = GeneralFacadeProxy.GetStfRoleByRoleId(id);
                // Any staff still assigned to the role blocks the delete.
                if (staffRoles.Rows.Count > 0)
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Box, "请删除角色所属用户再删除角色！");
                else
                {
                    // Only Id and the Delete process mode are set; UpdateList applies that mode.
                    var entity = new HspRoleEntity();
                    entity.Id = id;
                    entity.HitTestClip.ProcessMode = ProcessMode.Delete;
                    base.BaseProxy.UpdateList(new object[] { entity });
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Box, "删除成功！");
                    // Rebinding after the delete removes the row from the grid.
                    BindData();
                }
            }
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Sub(object obj)
        {
            // Cuts text for grid display: a 25-character string becomes its first 20 characters
            // plus '...'.
            if (obj != null)
            {
                try
                {
                    // A non-string value makes str null, so Length throws and the catch returns an
                    // empty string.
                    string str = obj as string;
                    if (str.Length > 20)
                        return str.Substring(0, 20) + "...";
                    else
                        return str;
                }
                catch
                {
                    return "";
                }
            }
            else
                return "";
        }
    }
}
