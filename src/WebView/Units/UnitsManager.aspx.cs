/*
 * Lists units filtered by optional code, name, property and state, and lets a grid row be edited,
 * enabled or stopped. BindData sends a filter only when its checkbox is ticked; an unticked filter
 * is sent as an empty string. Enabling and stopping write a unit state and then rebind.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;

namespace WebView.Units
{
    public class UnitsManager : WebViewPageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;
        protected ButtonA ButtonA1;
        protected CheckBoxA chkCode;
        protected TextBoxA txbCode;
        protected CheckBoxA chkName;
        protected TextBoxA txbName;
        protected CheckBoxA chkProperty;
        protected DropDownListA ddlProperty;
        protected CheckBoxA chkState;
        protected DropDownListA ddlState;
        protected ButtonA btnView;
        protected SmartGridViewA sgvUnits;
        protected System.Web.UI.WebControls.Button btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            string code = "";
            string name = "";
            string property = "";
            string state = "";
            // Text filters are trimmed, while dropdown filters pass the selected value unchanged.
            if (chkCode.Checked) code = txbCode.Text.Trim();
            if (chkName.Checked) name = txbName.Text.Trim();
            if (chkProperty.Checked) property = ddlProperty.SelectedValue;
            if (chkState.Checked) state = ddlState.SelectedValue;
            sgvUnits.DataSource = GeneralFacadeProxy.GetUnits(code, name, property, state);
            sgvUnits.DataBind();
        }

        /// <summary>
        /// 改变页码
        /// </summary>
        protected void sgvUnits_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page shows only after rebinding, because the data source is not kept across
            // postbacks.
            sgvUnits.PageIndex = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// 按钮操作
        /// </summary>
        protected void sgvUnits_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string id;
            // Command names are lowercased, so "Change" and "change" match alike. Each branch
            // reads the row id from CommandArgument.
            if (e.CommandName.ToLower() == "change")
            {
                id = e.CommandArgument.ToString();
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Hrefresh, WrapUrl("UnitsEdit.aspx?Id=" + id), 750,350, true);
            }
            if (e.CommandName.ToLower() == "use")
            {
                id = e.CommandArgument.ToString();
                // Only Id and State are set on the entity sent to UpdateList: "use" writes State
                // "1" and "stop" writes State "2".
                HosCodeEntity unit = new HosCodeEntity();
                unit.Id = id;
                unit.State = "1";

                EntityFacadeProxy.UpdateList(new object[] { unit });

                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "操作成功！");

                BindData();
            }
            if (e.CommandName.ToLower() == "stop")
            {
                id = e.CommandArgument.ToString();
                // Stopping is refused, with no update, for the unit in the current HosCode and for
                // one fixed unit id, each with its own message.
                if (id == this.HosCode)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "不能停用当前系统!");
                    return;
                }
                if (id == "5282000001")
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "不能停用超级管理员所属单位！");
                    return;
                }
                HosCodeEntity unit = new HosCodeEntity();
                unit.Id = id;
                unit.State = "2";

                EntityFacadeProxy.UpdateList(new object[] { unit });

                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "操作成功！");

                // Rebinding after the message shows the new state in the grid.
                BindData();
            }
        }

        /// <summary>
        /// ButtonA1 and btnView both rerun the search with the current filters.
        /// </summary>
        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Opens the same edit page as the change command, but with no Id in the query string.
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Hrefresh, WrapUrl("UnitsEdit.aspx"), 750, 350, true);
        }
    }
}
