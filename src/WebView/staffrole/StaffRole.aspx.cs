/*
 * Shows staff-role assignments filtered by unit, and optionally by role and by staff name. It also
 * opens SelectRole.aspx to assign staff to a role. The role list depends on the chosen unit, so
 * units load first, then roles, then the grid. Deleting an assignment is refused when its state is
 * "101"; otherwise the row is deleted and the grid rebinds.
 */
using System;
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


namespace WebView
{
    public partial class StaffRole : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
            // Order matters: InitRole reads the unit selection and BindData reads both lists;
            // postbacks skip this so selections are kept.
            if (!IsPostBack)
            {
                InitUnit();
                InitRole();
                BindData();
            }
        }
        public void InitUnit()
        {
            ddlUnit.DataSource =this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        public void InitRole()
        {
            // Only roles of this page's PermissionType for the chosen unit are listed.
            ddlRole.DataSource = PermissionFacadeProxy.GetAllRoles(PermissionType, ddlUnit.SelectedValue);
            ddlRole.DataTextField = "Name";
            ddlRole.DataValueField = "Id";
            ddlRole.DataBind();
        }
        public void BindData()
        {
            var name = "";
            var roleId = "";
            // An unchecked box, or a blank name, sends an empty string for that criterion.
            if(chkRole.Checked)    roleId = ddlRole.SelectedValue;
            if (chkStaff.Checked&&txbName.Text.Trim()!="") name = txbName.Text.Trim();
            SmartGridViewA1.DataSource = GeneralFacadeProxy.QueryStfRole(name, roleId, ddlUnit.SelectedValue);
            SmartGridViewA1.DataBind();
        }
        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }
        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }
        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            BindData();
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
          // The dialog receives the selected role id and unit as query values.
          PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Box,WrapUrl( "SelectRole.aspx?RoleId=" + ddlRole.SelectedValue+"&HosCode="+ddlUnit.SelectedValue),750,450,true);
        }

        /// <summary>
        /// Only the role list is reloaded; the grid keeps its data until the next search.
        /// </summary>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitRole();
        }

        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command name is compared case-insensitively.
            if (e.CommandName.ToLower() == "del")
            {
                var id = e.CommandArgument.ToString();
                var state = GeneralFacadeProxy.GetStateBySRId(id);
                if (state == "101")
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Box, "不能删除超级管理员角色！");

                }
                else
                {
                // Only Id is set; DelStfRole deletes that assignment and the grid is rebound.
                var entity = new StaffRoleEntity() { Id = id }; 
                  
                
                this.EntityFacadeProxy.DelStfRole(entity);
                BindData();
                }
            }
        }
    }
}
