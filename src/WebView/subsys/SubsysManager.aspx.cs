/*
 * Lists subsystems in a grid, filtered by optional criteria that apply only while their check
 * boxes are ticked. Searching, paging and deleting all rebind through BindData. Adding and editing
 * open SubsysEdit.aspx in a dialog. A subsystem is deleted only when GetPermListBySysId reports no
 * entries for it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.Utilities;
using System.Data.SqlClient;
namespace WebView.subsys
{
    public partial class SubsysManager : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        { 
            string subsysCode = "";
            string subsysName="";
            string state = "";
            // A criterion counts only when its box is checked and its text is non-empty; otherwise
            // an empty string is passed to GetSubsysInfo.
            if (chkCode.Checked && txbCode.Text.Trim() != "")
                subsysCode = txbCode.Text.Trim();
            if (chkName.Checked && txbName.Text.Trim() != "")
                subsysName = txbName.Text.Trim();
            if(chkState.Checked)
                state=ddlState.SelectedValue;
            sgvSubsys.DataSource = GeneralFacadeProxy.GetSubsysInfo(subsysCode, subsysName, state);
            sgvSubsys.DataBind();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void sgvSubsys_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index must be set before rebinding, or the grid would show the old page
            // again.
            sgvSubsys.PageIndex = e.NewPageIndex;
            BindData();
        }

        protected void sgvSubsys_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Change")
            {
                string subsysId = e.CommandArgument.ToString();
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Alert, WrapUrl("SubsysEdit.aspx?Id=" + subsysId), 700, 350,true);
            }
            if (e.CommandName == "Del")
            {
                string subsysId = e.CommandArgument.ToString();
                // The count of permission entries under this subsystem. Deletion is blocked while
                // it is above zero, with a message asking for the menus to be removed first.
                int count = this.CallRemote(_ => new EntityFacade().GetPermListBySysId(subsysId));
                if (count > 0)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert,"请删除该子系统下的菜单再删除子系统！");
                }
                else
                {
                    SubsystemEntity subsys = new SubsystemEntity();
                    subsys.Id = subsysId;
                    this.EntityFacadeProxy.DelSubsys(subsys);
                    // Rebinding after the delete removes the row from the grid and keeps the
                    // current filters.
                    BindData();
                }
            }

        }

        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Alert, WrapUrl("SubsysEdit.aspx"), 700,350,true);
        }
    }
}
