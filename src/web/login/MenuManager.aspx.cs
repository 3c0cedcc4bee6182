/*
 * Page for browsing and maintaining the menu permission entries of a hospital unit. First load
 * fills the unit list, then the subsystem list for the selected unit, then the grid. This order
 * matters because each step reads the previous control's selection. Grid queries combine optional
 * name, parent-name and subsystem filters with the unit. Row commands either delete an entry or
 * open MenuSetup.aspx in a dialog for editing, and the add button opens the same page without an
 * id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using WebView;

namespace WebView.login
{
    public class MenuManager : WebViewPageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;
        protected ButtonA ButtonA1;
        protected DropDownListA ddlUnit;
        protected CheckBoxA chkSubsys;
        protected DropDownListA ddlSubsys;
        protected CheckBoxA chkName;
        protected TextBoxA txbName;
        protected CheckBoxA chkPName;
        protected TextBoxA txbPName;
        protected ButtonA btnView;
        protected SmartGridViewA SmartGridViewA1;
        protected Button btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs on every request, postbacks included, so dialogs opened later have their
            // container.
            PageHelp.SetDialogDiv(this);
            if (!IsPostBack)
            {
                InitUnit();
                InitSubsys();
                BindData();
            }
        }
        public void InitUnit()
        {
            // Lists the units related to the current HosCode, shown by name and keyed by Id.
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));

            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();

        }
        public void InitSubsys()
        {
            try
            {
                // When IsOpenSubsys holds for the unit, every subsystem is listed using empty
                // filters; otherwise only the selected unit's subsystems are listed.
                if (IsOpenSubsys(ddlUnit.SelectedValue))
                    ddlSubsys.DataSource = GeneralFacadeProxy.GetSubsysInfo("", "","");
                else
                ddlSubsys.DataSource = this.CallRemote(_ => new EntityFacade().GetSubInfo(ddlUnit.SelectedValue));
                ddlSubsys.DataTextField = "SubsysName";
                ddlSubsys.DataValueField = "Id";
                ddlSubsys.DataBind();
            }
            catch (Exception Exp  )
            {
                // A load failure is shown to the user and leaves the list as it was.
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Error, "加载系统信息时错误："+Exp .Message );
                return;
            }

        }
        public void BindData()
        {
            string name="",parentName="",subsysId="";
           
            if (chkName.Checked && txbName.Text.Trim() != "")
                name = txbName.Text.Trim();
            if (chkPName.Checked && txbPName.Text.Trim() != "")
                parentName = txbPName.Text.Trim();
            // A checked but blank parent filter sends the literal "null" rather than an empty
            // string, so the query can tell it apart from an unchecked filter.
            if (chkPName.Checked && txbPName.Text.Trim() =="" )
                parentName = "null";

            if (chkSubsys.Checked)
            {
                subsysId = ddlSubsys.SelectedValue;
               
            }
            // The unit filter always applies; each other filter stays empty unless its checkbox is
            // checked.
            SmartGridViewA1.DataSource = GeneralFacadeProxy.QueryPerm(subsysId,name, parentName,ddlUnit.SelectedValue );
            
            SmartGridViewA1.DataBind();
        }
        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Success, "MenuSetup.aspx", 750, 600, true); 
        }

        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            BindData();
        }

        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string id;
            // "Del" matches case-sensitively, while "change" below ignores case. Both read the
            // menu Id from CommandArgument.
            if (e.CommandName == "Del")
            {
                try
                {
                    id = e.CommandArgument.ToString();
                    List<HspPermResxEntity> _list = new List<HspPermResxEntity>();
                    // The deletion request carries only Id and HosCode, marked for delete through
                    // its ProcessMode.
                    HspPermResxEntity menu = new HspPermResxEntity();
                    menu.Id = id;
                    menu.HosCode = HosCode;
                    menu.HitTestClip.ProcessMode = ProcessMode.Delete;
                    _list.Add(menu);
                    EntityFacadeProxy.DelHspPerm(_list, id);
                    // The grid is rebound only after a successful delete, so a failed delete
                    // leaves the current grid in place.
                    BindData();
                }
                catch (Exception Exp)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Success, "删除数据时出现错误：\r\n" +Exp.Message);
                    return;
                }
            }
            if (e.CommandName.ToLower() == "change")
            {

                id = e.CommandArgument.ToString();

                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Success, "MenuSetup.aspx?id=" + id, 750, 600, true); 
            }

        }

        /// <summary>
        /// Changing the unit reloads the subsystem list but leaves the grid unchanged until the
        /// next query.
        /// </summary>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitSubsys();
        }
    }

}
