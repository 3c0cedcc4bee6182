/*
 * Lists staff-department assignments for a unit, with optional department and name filters, and
 * lets rows be deleted. On first load the unit list is filled from units related to HosCode, then
 * departments for the selected unit, then the grid. BindData runs again after each search, page
 * change or delete, while changing the unit reloads only the department list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Utilities;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;

namespace WebView
{
    public partial class StaffDept : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
            // Order matters here: InitDept and BindData both read ddlUnit.SelectedValue, so the
            // unit list must be bound first.
            if (!IsPostBack)
            {
                InitUnit();
                InitDept();
                BindData();
            }
        }

        public void InitUnit()
        {
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        public void InitDept()
        {
            ddlDept.DataSource = PermissionFacadeProxy.GetAllDepts(PermissionType, ddlUnit.SelectedValue);
            ddlDept.DataTextField = "Name";
            ddlDept.DataValueField = "Id";
            ddlDept.DataBind();
        }

        public void BindData()
        {
            // A filter passes an empty string when its check box is off; the name filter is also
            // empty when only blanks are typed.
            string deptId = "";
            string deptName = "";
            if (chkDept.Checked)
                deptId = ddlDept.SelectedValue;
            if (chkName.Checked && txbName.Text.Trim() != "")
                deptName = txbName.Text.Trim();
            SmartGridViewA1.DataSource = GeneralFacadeProxy.QueryStfDept(deptName,deptId,ddlUnit.SelectedValue);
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
            // The new page index is set before rebinding so that the grid shows that page of the
            // fresh data.
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            BindData();
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Opens SelectDept.aspx in a 700 by 450 dialog, passing the department currently
            // selected in ddlDept.
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.None, WrapUrl("SelectDept.aspx?DeptId=" + ddlDept.SelectedValue),700,450,true);
        }

        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitDept();
        }

        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName.ToLower() == "del")
            {
                string id = e.CommandArgument.ToString();
                var state=GeneralFacadeProxy.GetStateBySDId(id);
                // A row whose state lookup returns "101" is not deleted; a message is shown
                // instead and the grid is left as it is.
                if (state == "101")
                {
                    PageHelp.ShowMessage(this,PageHelp.MessageControlType.None,"不能删除超级管理员所在的部门！");
                    return;
                }
                StaffDeptEntity entity = new StaffDeptEntity();
                entity.Id = id;
                EntityFacadeProxy.DelStfDept(entity);
                // The grid is rebound after the delete so that the removed row disappears.
                BindData();

            }
        }
    }
}
