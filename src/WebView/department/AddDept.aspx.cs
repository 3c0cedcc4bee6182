/*
 * Shows the departments of a selected unit in a paged grid and opens DeptSetup.aspx in a dialog to
 * add a department or edit one. Page_Load prepares dialog support on every request. On the first
 * request it fills the unit list and then binds the grid, which filters by the selected unit. Row
 * commands either open the edit dialog or delete a department, but deletion is refused in two
 * cases checked beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using System.Web.UI.HtmlControls;
using System.Data;

namespace WebView.department
{
    public partial class AddDept : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, unlike the binding steps below.
            PageHelp.SetDialogDiv(this);
            if (IsPostBack == false)
            {
                // InitUnit must run before BindData because BindData filters by
                // ddlUnit.SelectedValue.
                InitUnit();
                BindData();
            }
        }

        /// <summary>
        /// 初始化单位机构列表
        /// </summary>
        public void InitUnit()
        {
            // Lists the units related to the current HosCode, showing HosName with Id as the
            // value.
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }

        /// <summary>
        /// 绑定科室列表
        /// </summary>
        public void BindData()
        {
            // Filters by the trimmed code, the trimmed name and the selected unit. ToTable copies
            // the rows in the view's ascending OrderNum order.
            DataView dv = GeneralFacadeProxy.QueryDept(txbCode.Text.Trim(), txbName.Text.Trim(), ddlUnit.SelectedValue).DefaultView;
            dv.Sort = "OrderNum";   // 按照“顺序号”升序排列
            DataTable table = dv.ToTable();
            SmartGridViewA1.DataSource = table;
            SmartGridViewA1.DataBind();
        }

        /// <summary>
        /// 详细信息创建事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void button_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.None, base.WrapUrl("DeptSetup.aspx"), 800, 552, true);
        }

        /// <summary>
        /// 查询功能按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void btnView_Click(object sender, EventArgs e) 
        {
            BindData();
        }

        /// <summary>
        /// 列表分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index is set before rebinding so the grid renders the requested page.
            SmartGridViewA1.PageIndex = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// 操作列命令事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SmartGridViewA1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument carries the department id used by both commands.
            string id = e.CommandArgument.ToString();
            if (e.CommandName == "Change")
            {
                PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.None, base.WrapUrl("DeptSetup.aspx?id=" + id), 800, 552, true);
            }
            if (e.CommandName == "Del")
            {
                // Deletion is refused if any staff member returned by GetStaffByState has a
                // staff-department link to this department. The link list is fetched again for
                // each such staff member.
                List<HspStaffEntity> list = GeneralFacadeProxy.GetStaffByState(HosCode);
                if (list.Count > 0)
                {
                    foreach (HspStaffEntity item in list)
                    {
                        List<Prisavia.Utilities.StaffDeptEntity> staffDepts = GeneralFacadeProxy.GetAllStfDept();
                        int i = staffDepts.Where(p => p.DeptId == id && p.StaffId == item.Id).Count();
                        if (i > 0)
                        {
                            PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "不能删除超级管理员所在的部门！");
                            return;
                        }
                    }
                }
                // Next, deletion is refused while any staff rows remain in this department for the
                // selected unit.
                DataTable table = GeneralFacadeProxy.GetStaffByDeptId(id, ddlUnit.SelectedValue);
                if (table.Rows.Count > 0)
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "请删除科室所属用户再删除科室！");
                else
                {
                    // Deletes by sending an entity with only Id set and ProcessMode.Delete through
                    // BaseProxy.UpdateList, then rebinds the grid so the row disappears.
                    HspDepartmentEntity dept = new HspDepartmentEntity();
                    dept.Id = id;
                    dept.HitTestClip.ProcessMode = ProcessMode.Delete;
                    BaseProxy.UpdateList(new object[] { dept });
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "删除成功！");
                    BindData();
                }
            }
        }
    }
}
