/*
 * Lists staff filtered by code, name, entry and leave date ranges and unit, and handles edit and
 * delete commands from the grid. Page_Load fills the unit list before the first BindData, because
 * BindData reads the selected unit. Search, paging and deletion all rebind by querying again.
 * Deletion is refused for staff in state 101 and for staff still linked to departments or roles.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
using Prisavia.Utilities;

namespace WebView
{
    public class Manager : WebViewPageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;
        protected ButtonA ButtonA1;
        protected DropDownListA ddlUnit;
        protected TextBoxA txbCode;
        protected TextBoxA txbName;
        protected CheckBoxA chkInDate;
        protected CustomCalendarA ccalInDate;
        protected CustomCalendarA cclInDate;
        protected CheckBoxA chkOutDate;
        protected CustomCalendarA ccalOutDate;
        protected CustomCalendarA cclOutDate;
        protected ButtonA btnView;
        protected SmartGridViewA SmartGridViewA1;
        protected System.Web.UI.WebControls.Button Button;

        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
            if (!IsPostBack)
            {
                // InitUnit must run first so that ddlUnit has a selected value when BindData reads
                // it.
                InitUnit();
                BindData();
            }
        }

        /// <summary>
        /// 初始化机构列表
        /// </summary>
        public void InitUnit()
        {
            // Units come from GetRelateHos for the current HosCode; each is shown by HosName, with
            // Id as the value.
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(this.HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // A date stays DateTime.MinValue when its checkbox is off or its field is empty, and
            // the query receives that value instead of a bound. A nonempty value that
            // Convert.ToDateTime cannot parse throws.
            DateTime inDateBegin = DateTime.MinValue;
            DateTime inDateEnd = DateTime.MinValue;
            DateTime outDateBegin = DateTime.MinValue;
            DateTime outDateEnd = DateTime.MinValue;
            if (chkInDate.Checked)
            {
                if (!string.IsNullOrEmpty(this.ccalInDate.Value))
                    inDateBegin = Convert.ToDateTime(this.ccalInDate.Value);
                if (!string.IsNullOrEmpty(this.cclInDate.Value))
                    inDateEnd = Convert.ToDateTime(this.cclInDate.Value);
            }
            if (chkOutDate.Checked)
            {
                if (!string.IsNullOrEmpty(this.ccalOutDate.Value))
                    outDateBegin = Convert.ToDateTime(this.ccalOutDate.Value);
                if (!string.IsNullOrEmpty(this.cclOutDate.Value))
                    outDateEnd = Convert.ToDateTime(this.cclOutDate.Value);
            }
            // The keys are fixed names passed to GetStaff. Code and Name are trimmed, and empty
            // text is passed as an empty string.
            Dictionary<string, object> parm = new Dictionary<string, object>();
            parm.Add("Code", this.txbCode.Text.Trim());
            parm.Add("Name", this.txbName.Text.Trim());
            parm.Add("InDate", inDateBegin);
            parm.Add("InDate1", inDateEnd);
            parm.Add("OutDate", outDateBegin);
            parm.Add("OutDate1", outDateEnd);
            parm.Add("Unit", this.ddlUnit.SelectedValue);
            DataTable dt = GeneralFacadeProxy.GetStaff(parm);
            // Sorting the view and then calling ToTable yields a new table in OrderNum, then Name
            // order, so the grid shows that order whatever order the query returns.
            DataView dv = dt.DefaultView;
            dv.Sort = "OrderNum,Name";
            SmartGridViewA1.DataSource = dv.ToTable();
            SmartGridViewA1.DataBind();
        }
               
        protected void button_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Hrefresh, WrapUrl("Staff.aspx"), 750, 580, true);
        }

        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// 改变页数
        /// </summary>
        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid does not keep its data source across postbacks, so the new page index takes
            // effect only after rebinding.
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// 按钮操作
        /// </summary>
        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Change and Del are checked separately; any other command name does nothing.
            var id = e.CommandArgument.ToString();
            if (e.CommandName == "Change")
            {
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Hrefresh, WrapUrl("Staff.aspx?id=" + id), 750, 580, true);
            }
            if (e.CommandName == "Del")
            {
                // The checks run in order and stop at the first refusal: state 101 first, then any
                // department link, then any role link.
                var staff = GeneralFacadeProxy.GetStaffById(id);
                if (staff.State == 101)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "不能删除超级管理员！");
                    return;
                }
                var staffDepts = this.CallRemote(_ => new EntityFacade().GetStaffDept(id, ""));
                if (staffDepts.Count > 0)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "请先删除员工与科室的对应关系!");
                    return;
                }
                var staffRoles = this.CallRemote(_ => new EntityFacade().GetStaffRole(id, ""));
                if (staffRoles.Count > 0)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "请先删除员工与角色的对应关系!");
                    return;
                }

                // Only Id is set on the entity. ProcessMode.Delete on HitTestClip marks it for
                // deletion when it is passed to UpdateList.
                HspStaffEntity staffEntity = new HspStaffEntity();
                staffEntity.Id = id;
                staffEntity.HitTestClip.ProcessMode = ProcessMode.Delete;

                BaseProxy.UpdateList(new object[] { staffEntity });
                // Rebinding after the message removes the deleted row from the grid.
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Hrefresh, "删除成功！");
                BindData();
            }
        }
        /// <summary>
        /// Returns "" for null or for a value whose text is empty. Otherwise the text is parsed
        /// with Convert.ToDateTime, which throws on unparseable text, and formatted as a short date
        /// in the current culture.
        /// </summary>
        public static string ToShortDate(object obj)
        {
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(obj.ToString()))
                {
                    return  Convert.ToDateTime(obj.ToString()).ToShortDateString();
                }
            }
            return "";
        }
        protected void SmartGridViewA1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows carry no data item and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = e.Row.DataItem as DataRowView;
                if (drv != null)
                {
                    // Rows in state 101 get their btnEdit disabled, matching the rule that refuses
                    // deleting such staff. A row with no btnEdit control is left unchanged.
                    if (drv["SState"].ToString() == "101")
                    {
                        System.Web.UI.WebControls.Button btnEdit = e.Row.FindControl("btnEdit") as System.Web.UI.WebControls.Button;
                        if (btnEdit != null) btnEdit.Enabled = false;
                    }
                }
            }
        }
    }
}
