/*
 * Lets a user assign staff to a department: pick a unit, then a department, and move staff between
 * an available list (lsbName) and an assigned list (lsbSName) before saving. BindData fills the
 * unit, department and all-staff controls in that order, because each query takes the unit chosen
 * in ddlUnit. GetData must run after GetUsers: it loads the department's current staff into
 * lsbSName and then removes those same entries from lsbName, so the two lists never overlap. The
 * move buttons change only the list boxes; nothing is stored until the save button rebuilds the
 * department's staff pairs from lsbSName.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Prisavia.Common.Domain;
using Prisavia.Common.UI;
using System.Linq.Expressions;
using Prisavia.Ormapping;
using System.Collections.Generic;
using Prisavia.His.Utilities;
using Prisavia.Utilities;

namespace  WebView
{
    public partial class SelectDept : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Binding happens only on the first request; on postbacks the list boxes keep
                // their contents, so moves made with the buttons survive until the user saves.
                BindData();
                // A DeptId in the query string preselects the department before GetData runs, so
                // the assigned list matches it.
                if (GetRequestQueryString("DeptId") != null)
                {
                    string deptId = GetRequestQueryString("DeptId");
                    this.ddlDept.SelectedValue = deptId;

                }
                GetData();

                //员工排班
                SysConfigEntity _entity = null;
                List<SysConfigEntity> list = _entity.GetEntities<SysConfigEntity>(_ => _entity.ParameterCode == "IsStfDeptChangeProcedure");
                // When the config lookup returns a record with a non-empty Id, the save button
                // asks for confirmation first, and cancelling the dialog returns false, which
                // stops the postback.
                if (list.Count > 0 && !String.IsNullOrEmpty(list[0].Id))
                {
                    button.Attributes.Add("onclick", "return confirm('修改后会自动修改排班表信息，是否修改员工部门关系？')");
                }
            }
      

        }

        /// <summary>
        /// Loads the staff assigned to the selected department and unit into lsbSName, then removes
        /// each of them from lsbName and selects the first remaining available entry.
        /// </summary>
        public void GetData()
        {
            lsbSName.Items.Clear();
            lsbSName.DataSource = GeneralFacadeProxy.GetStaffByDeptId(2, ddlDept.SelectedValue, ddlUnit.SelectedValue);
            lsbSName.DataTextField = "Name";
            lsbSName.DataValueField = "Id";
            lsbSName.DataBind();

            // Remove finds entries by matching items, so only available staff who also appear in
            // the assigned list are dropped.
            foreach (ListItem item in lsbSName.Items)
            {
                lsbName.Items.Remove(item);
            }
            if (lsbName.Items.Count > 0)
                lsbName.SelectedIndex = 0;

        }


        /// <summary>
        /// Department options depend on the selected unit, so this must run after ddlUnit is bound
        /// or changed.
        /// </summary>
        public void InitDept()
        {
            /// 科室下拉框
            this.ddlDept.DataSource = this.PermissionFacadeProxy.GetAllDepts(1, this.PermissionType, this.ddlUnit.SelectedValue);
            this.ddlDept.DataTextField = "Name";
            this.ddlDept.DataValueField = "Id";
            this.ddlDept.DataBind();
        }

        /// <summary>
        /// Fills lsbName with every staff member of the selected unit; GetData later removes the
        /// ones already assigned.
        /// </summary>
        public void GetUsers()
        {
            /// 员工列表
            this.lsbName.DataSource = this.PermissionFacadeProxy.GetAllStaffs(2, this.PermissionType, this.ddlUnit.SelectedValue);
            this.lsbName.DataTextField = "Name";
            this.lsbName.DataValueField = "Id";
            this.lsbName.DataBind();
        }

        //初始化下拉框
        public void BindData()
        {
            /// 单位下拉框
            this.ddlUnit.DataSource = this.CallRemote(h => new EntityFacade().GetRelateHos(HosCode));
            this.ddlUnit.DataTextField = "HosName";
            this.ddlUnit.DataValueField = "Id";
            this.ddlUnit.DataBind();

            InitDept();
            GetUsers();
        }

        /// <summary>
        /// 保存员工部门关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void button_Click(object sender, EventArgs e)
        {
            // Builds one pending staff-to-department pair for each entry in the assigned list, all
            // using the selected department.
            List<StaffDeptEntity> staffDepts = new List<StaffDeptEntity>();

            for (int i = 0; i < lsbSName.Items.Count; i++)
            {
                StaffDeptEntity _entity = new StaffDeptEntity();
                _entity.DeptId = this.ddlDept.SelectedValue;
                _entity.StaffId = this.lsbSName.Items[i].Value;
                staffDepts.Add(_entity);
            }

            //先去掉非本单位的信息
            List<HspStaffEntity> staffList = GeneralFacadeProxy.GetStaffByState(HosCode);
            if (staffList.Count > 0)
            {
                // For each staff member returned for HosCode, drops any pending pair whose staff
                // Id and department match one of that person's admin department ids.
                foreach (var item in staffList)
                {                 
                    List<string> adminDeptIds = this.EntityFacadeProxy.GetAdminDeptId(item.Id);              
                    for (int i = 0; i < adminDeptIds.Count; i++)
                    {
                        var x = staffDepts.Where(t => t.StaffId == item.Id && t.DeptId == adminDeptIds[i]);
                        for (int j = 0; j < x.Count(); j++)
                        {
                            staffDepts.Remove(x.ElementAt(j));
                        }
                    }
                }
            }

            //先刪除再重新添加部门里的员工
            this.EntityFacadeProxy.DelStfDeptByDeptId(this.ddlDept.SelectedValue, this.ddlUnit.SelectedValue, staffDepts);

            PageHelp.ResponseScript(this, PageHelp.MessageControlType.Common, "alert('添加成功！');");
        }


        /// <summary>
        /// 全部添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Clears the assigned list's selection before the moved items arrive; afterwards only
            // its last entry is selected.
            this.lsbSName.SelectedIndex = -1;

            foreach (ListItem item in lsbName.Items)
            {
                lsbSName.Items.Add(item);
            }

            lsbSName.SelectedIndex = lsbSName.Items.Count - 1;

            lsbName.Items.Clear();
        }


        /// <summary>
        /// 单条添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            int i = this.lsbName.SelectedIndex;

            if (i == -1) return;

            lsbSName.Items.Add(lsbName.SelectedItem);
            lsbName.Items.Remove(lsbName.SelectedItem);

            // Keeps the cursor at the same position in the available list. Example: with 5 items
            // and i = 4, removing the last leaves 4, so index 3 is selected; an emptied list gets
            // -1, which means no selection.
            if (i > lsbName.Items.Count - 1)
                lsbName.SelectedIndex = lsbName.Items.Count - 1;
            else
                lsbName.SelectedIndex = i;

            //选上面 
            lsbSName.SelectedIndex = lsbSName.Items.Count - 1;


        }

        /// <summary>
        /// 全部删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            this.lsbName.SelectedIndex = -1;

            foreach (ListItem item in lsbSName.Items)
            {
                lsbName.Items.Add(item);
            }

            // Selects the last item moved back; the assigned list is cleared only after the loop,
            // because the loop reads it.
            lsbName.SelectedIndex = lsbName.Items.Count - 1;

            lsbSName.Items.Clear();

        }

        /// <summary>
        /// 单条删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            if (this.lsbSName.SelectedIndex == -1) return;

            int i = this.lsbSName.SelectedIndex;

            lsbName.Items.Add(lsbSName.SelectedItem);

            //选中
            lsbName.SelectedIndex = lsbName.Items.Count - 1;

            lsbSName.Items.Remove(lsbSName.SelectedItem);


            //下面的选中
            if (lsbSName.Items.Count - 1 > i)
                lsbSName.SelectedIndex = i;
            else
                lsbSName.SelectedIndex = lsbSName.Items.Count - 1;

        }

        /// <summary>
        /// 获取科室
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads all of the unit's staff before GetData filters them, which also discards any
            // unsaved moves.
            GetUsers();

            GetData();
        }


        /// <summary>
        /// 获取单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new unit changes the department options, so the departments are rebound before
            // both staff lists.
            InitDept();
            GetUsers();
            GetData();
        }


    }


}
