/*
 * Lists unit registration requests in a grid and lets staff act on each row. BindData gathers the
 * optional filters, each of which applies only when its checkbox is ticked, queries the
 * registrations and rebinds the grid. Row commands either open a detail, reply or menu dialog
 * keyed by the row's Id, or write a new state with the handling staff member and time. Paging,
 * refresh, search and every row command end by rebinding the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq.Expressions;
using Prisavia.Utilities;
using Prisavia.Common.UI;

namespace  WebView
{
    /// <summary>
    /// 单位预约注册
    /// </summary>
    public partial class UnitRegisterManage : PageBase  
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, including postbacks, so the dialog container exists when
            // a row command opens a dialog.
            PageHelp.SetDialogDiv(this);

            if (!IsPostBack)
            {
                this.BindData();
            }
        }


        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// 按注册时间、单位名称、回复状态、联系人查询注册信息
        /// </summary>
        private void BindData()
        {
            DateTime? startTime = null, endTime = null;
            string unitName = "", replyState = "", contactName = "";
            // Unticked filters pass null dates or empty strings to the query; an empty calendar
            // value likewise leaves its bound null.
            if (chkRegTime.Checked)
            {
                if (!string.IsNullOrEmpty(cclStartTime.Value))
                    startTime = Convert.ToDateTime(cclStartTime.Value);
                if (!string.IsNullOrEmpty(cclEndTime.Value))
                    endTime = Convert.ToDateTime(cclEndTime.Value).AddDays(1);
            }
            if (chkUnitName.Checked) unitName = txbUnitName.Text.Trim();
            if (chkReply.Checked) replyState = ddlReplyState.SelectedValue;
            if (chkName.Checked) contactName = txbName.Text.Trim();
            sgvUnits.DataSource = this.CallRemote(_ => new Prisavia.Common.Domain.UnitRegisterFacade().QueryRegister(startTime, endTime, unitName, replyState, contactName));
            sgvUnits.DataBind();
        }

        /// <summary>
        /// 审核和回复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sgvUnits_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument carries the registration Id for every command below.
            string id = e.CommandArgument.ToString();
         
            if (e.CommandName == "Select")
            {
                //显示详情
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Common, base.WrapUrl("UnitRegisterDetail.aspx?id=" + id), 750, 580);
            }
            else if (e.CommandName == "Reply")
            {
                //回复信息   
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Common, base.WrapUrl("UnitRegisterReply.aspx?id=" + id), 940, 580);
            }
            else if (e.CommandName == "Audit")
            {
                //审核信息
                List<UnitRegisterEntity> list = new List<UnitRegisterEntity>();
                // The update entity carries only the Id, hospital, new state "2", handler and
                // handling time; the other fields are left at their defaults.
                UnitRegisterEntity entity = new UnitRegisterEntity();
                entity.HosCode = this.HosCode;
                entity.Id = id;
                entity.State = "2";
                entity.StaffId = StaffId;
                entity.StaffName = StaffName;
                entity.HandleTime = GeneralMethod.CurrentSysDateTime;
                list.Add(entity);
                BaseProxy.UpdateList(list);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Common, "审核成功");
            }
            else if(e.CommandName == "AuditUser")
            {
                //审核信息
                List<UnitRegisterEntity> list = new List<UnitRegisterEntity>();
                // Same as Audit except the state written is "3".
                UnitRegisterEntity entity = new UnitRegisterEntity();
                entity.HosCode = this.HosCode;
                entity.Id = id;
                entity.State = "3";
                entity.StaffId = StaffId;
                entity.StaffName = StaffName;
                entity.HandleTime = GeneralMethod.CurrentSysDateTime;
                list.Add(entity);
                BaseProxy.UpdateList(list);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Common, "审核成功");
            }
            else if (e.CommandName.ToLower() == "setmenu")
            {
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Common, base.WrapUrl("MenuDistribute.aspx?Id=" + id), 940, 580);
            }

            // Rebinds after any command, including names matched by no branch, so state changes
            // appear in the grid.
            BindData();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sgvUnits_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid does not keep its data source between postbacks, so it is rebound after the
            // page index is set.
            this.sgvUnits.PageIndex = e.NewPageIndex;

            BindData();
        }

        protected void sgvUnits_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var replyStateLabel = e.Row.FindControl("lblRState") as Label;               
                var handleTimeLabel =e.Row.FindControl("lblHTime") as Label;
                if (replyStateLabel != null)
                {
                    // Reply state codes "1" and "2" are shown as their Chinese labels; any other
                    // value is left as it is.
                    if (replyStateLabel.Text == "1")
                        replyStateLabel.Text = "未回复";
                    if (replyStateLabel.Text == "2")
                        replyStateLabel.Text = "已回复";
                }
                if (handleTimeLabel != null)
                {          
                    if (!string.IsNullOrEmpty(handleTimeLabel.Text))
                    {
                        DateTime time = Convert.ToDateTime(handleTimeLabel.Text);
                        // DateTime.MinValue stands for a handle time that has not been set and is
                        // shown blank; text that cannot be parsed as a date makes
                        // Convert.ToDateTime throw.
                        if (time == DateTime.MinValue)
                            handleTimeLabel.Text = "";
                    }
                }
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }


    }
}
