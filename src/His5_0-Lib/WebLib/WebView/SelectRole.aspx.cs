/*
 * Lets a user assign staff of a chosen unit and department to a role through two list boxes:
 * lsbName holds staff not yet in the role and lsbSName holds staff in it. The role list, the
 * department list and both staff lists are all queried with ddlUnit.SelectedValue, so the unit
 * list is bound first and a unit change reloads everything after it. GetData fills lsbSName and
 * then removes those people from lsbName, so it always runs after BindData. The move buttons shift
 * items between the boxes on postbacks, and button_Click turns lsbSName into role/staff pairs and
 * passes them to the facade.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Utilities;
using System.Collections.Generic;
using System.Linq;
using Prisavia.Common.UI;
using Prisavia.His.Utilities;
using Prisavia.Common.Domain;

namespace WebView
{
	public partial class SelectRole : WebViewPageBase
	{
        
        protected void Page_Load(object sender, EventArgs e)
		{
			// Lists are built only on the first request, so a postback does not rebind them over
			// moves made with the select and delete buttons.
			if (!IsPostBack)
			{
				InitUnit();  //初始化医院单位
				InitRole();  //初始化角色
				InitDept();  //初始化科室
                BindData();

                // An optional RoleId query value picks the role before GetData runs, so the
                // assigned list opens on that role's staff.
                if (base.GetRequestQueryString("RoleId") != null)
                {
                    string roleid = base.GetRequestQueryString("RoleId");
                    this.ddlRole.SelectedValue = roleid;
                }
				GetData();
			}
		}

		/// <summary>
		/// 初始化医院
		/// </summary>
		public void InitUnit()
		{   
            // The units are the hospitals related to the page's HosCode. With nothing chosen, the
            // first entry's Id becomes SelectedValue for the role, department and staff queries.
            this.ddlUnit.DataSource = Extensions.CallRemote(this, _ => new EntityFacade().GetRelateHos(HosCode));
			this.ddlUnit.DataTextField = "HosName";
			this.ddlUnit.DataValueField = "Id";
			this.ddlUnit.DataBind();
		}

		/// <summary>
		/// 初始化角色
		/// </summary>
		public void InitRole()
		{
			this.ddlRole.Items.Clear();
			// Roles are loaded for the current permission type and the unit selected in ddlUnit,
			// which is why InitUnit has to bind first.
			this.ddlRole.DataSource = this.PermissionFacadeProxy.GetAllRoles(this.PermissionType,this.ddlUnit.SelectedValue);
			this.ddlRole.DataTextField = "Name";
			this.ddlRole.DataValueField = "Id";
			this.ddlRole.DataBind();
		}

		/// <summary>
		/// 初始化科室
		/// </summary>
		public void InitDept()
		{
			this.ddlDept.Items.Clear();
			// When this list comes back empty, SelectedValue is empty and BindData and GetData
			// fall back to their unit-wide queries.
			this.ddlDept.DataSource = this.PermissionFacadeProxy.GetAllDepts(1,this.PermissionType,this.ddlUnit.SelectedValue);
			this.ddlDept.DataTextField = "Name";
			this.ddlDept.DataValueField = "Id";
			this.ddlDept.DataBind();
		}

		/// <summary>
		/// 绑定人员
		/// </summary>
		public void BindData()
		{
			// With a department selected, the available staff are limited to that department
			// within the unit; otherwise every staff member the unit query returns is listed.
			if (!String.IsNullOrEmpty(this.ddlDept.SelectedValue))
				this.lsbName.DataSource = GeneralFacadeProxy.GetStaffByDeptId(2, this.ddlDept.SelectedValue, this.ddlUnit.SelectedValue);
			else
				this.lsbName.DataSource = GeneralFacadeProxy.GetAllStaff(2,this.ddlUnit.SelectedValue);
			this.lsbName.DataTextField = "Name";
			this.lsbName.DataValueField = "Id";
			this.lsbName.DataBind();
			// Preselecting the first person gives btnSelect an item to move without a click in the
			// list.
			if (this.lsbName.Items.Count > 0)
				this.lsbName.SelectedIndex = 0;
		}

		/// <summary>
		/// 获取数据
		/// </summary>
		public void GetData()
		{
			this.lsbSName.Items.Clear();

			// Assigned staff for the role come from the department-scoped query when a department
			// is selected, or from the unit-wide query otherwise.
			if (!String.IsNullOrEmpty(this.ddlDept.SelectedValue))
				this.lsbSName.DataSource = GeneralFacadeProxy.GetStfRoleByRoleDept(this.ddlRole.SelectedValue, this.ddlDept.SelectedValue, this.ddlUnit.SelectedValue);
			else
                this.lsbSName.DataSource = GeneralFacadeProxy.GetAllStfRoleByRoleDept(this.ddlRole.SelectedValue, this.ddlUnit.SelectedValue);
			this.lsbSName.DataTextField = "Name";
			this.lsbSName.DataValueField = "Id";
			this.lsbSName.DataBind();
			// ListItemCollection.Remove matches items by Text and Value, so each assigned person
			// drops out of the available list even though the ListItem objects differ.
			foreach (ListItem li in this.lsbSName.Items)
			{
				this.lsbName.Items.Remove(li);
			}
		}

		protected void button_Click(object sender, EventArgs e)
		{
			List<StaffRoleEntity> staffRoles = new List<StaffRoleEntity>();
			StaffRoleEntity sr;		
			// Each entry left in the assigned list becomes one pair of the selected role and that
			// staff Id.
			for (int i = 0; i < this.lsbSName.Items.Count; i++)
			{
				sr = new StaffRoleEntity();
				sr.RoleId = this.ddlRole.SelectedValue;
				sr.StaffId = this.lsbSName.Items[i].Value;
				staffRoles.Add(sr);
			}
			// 过滤管理员
			List<HspStaffEntity> staffList = GeneralFacadeProxy.GetStaffByState(this.HosCode);
			// For each staff returned by GetStaffByState, any pair linking that person to one of
			// their admin role IDs is taken out of staffRoles before saving.
			if (staffList.Count > 0)
			{
				foreach (HspStaffEntity staff in staffList)
				{
					List<string> adminRoleIds = GeneralFacadeProxy.GetAdminRoleId(staff.Id); // 获取设置为管理员的角色ID
					for (int i = 0; i < adminRoleIds.Count; i++)
					{
						var dellist = staffRoles.Where(x => x.StaffId == staff.Id && x.RoleId == adminRoleIds[i]);
						for (int p = 0; p < dellist.Count(); p++)
						{
							staffRoles.Remove(dellist.ElementAt(p));
						}
					}
				}
			}
		   
			// DeptId is empty when no department is selected, and srList holds only the pairs that
			// remain after the admin filtering.
			Dictionary<string, object> para = new Dictionary<string,object>();  // 参数
			para.Add("RoleId", this.ddlRole.SelectedValue);
			para.Add("DeptId", this.ddlDept.SelectedValue);
			para.Add("HosCode", this.ddlUnit.SelectedValue);
			para.Add("srList", staffRoles);

			GeneralFacadeProxy.DelStfRoleByRoleDept(para);
			PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "alert('保存成功！');");
		}

		/// <summary>
		/// 科室改变引发的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A department change reloads only the two staff lists, again in BindData-then-GetData
			// order.
			BindData();	
			this.GetData();
		}

		/// <summary>
		/// 全部选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnSelectAll_Click(object sender, EventArgs e)
		{
			this.lsbSName.SelectedIndex = -1;
			foreach (ListItem li in this.lsbName.Items)
			{
				// The same ListItem objects are moved rather than copied, so their Selected flags
				// come along; the SelectedIndex assignment below clears them and selects only the
				// last item.
				this.lsbSName.Items.Add(li);
			}
			this.lsbSName.SelectedIndex = this.lsbSName.Items.Count - 1;
			// Clearing after the loop keeps the collection being enumerated unchanged while items
			// are added.
			this.lsbName.Items.Clear();
		}

		/// <summary>
		/// 选中一个
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnSelect_Click(object sender, EventArgs e)
		{
			if (this.lsbName.SelectedIndex == -1)
				return;
			int index = this.lsbName.SelectedIndex;
			this.lsbSName.Items.Add(this.lsbName.SelectedItem);
			this.lsbName.Items.Remove(this.lsbName.SelectedItem);
			// Keeps the selection at the same position. If the last item was moved, the new last
			// item is selected instead, e.g. moving index 4 of 5 selects index 3. If the list
			// becomes empty, Count - 1 gives -1 and nothing is selected.
			if (index > this.lsbName.Items.Count - 1)
			{
				this.lsbName.SelectedIndex = this.lsbName.Items.Count - 1;
			}
			else 
			{
				this.lsbName.SelectedIndex = index;
			}
			this.lsbSName.SelectedIndex = this.lsbSName.Items.Count - 1;
		}

		/// <summary>
		/// 全部删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnDelAll_Click(object sender, EventArgs e)
		{
			this.lsbName.SelectedIndex = -1;
            foreach (ListItem li in this.lsbSName.Items)
			{
				this.lsbName.Items.Add(li);
			}
			this.lsbName.SelectedIndex = this.lsbName.Items.Count - 1;
			// Cleared only after the loop, so the collection being enumerated is not changed
			// during it.
			this.lsbSName.Items.Clear();
		}

		/// <summary>
		/// 单个删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnDel_Click(object sender, EventArgs e)
		{
			if (this.lsbSName.SelectedIndex == -1)
				return;
			int index = this.lsbSName.SelectedIndex;
			this.lsbName.Items.Add(this.lsbSName.SelectedItem);
			this.lsbName.SelectedIndex = this.lsbName.Items.Count - 1;
			this.lsbSName.Items.Remove(this.lsbSName.SelectedItem);
			// Keeps the selection at the removed position if items follow it, otherwise moves it
			// to the new last item. For example, removing index 1 of 4 leaves 3 items; since 2 >
			// 1, index 1 stays selected.
			if (this.lsbSName.Items.Count - 1 > index )
			{
				this.lsbSName.SelectedIndex = index;
			}
			else
			{
				this.lsbSName.SelectedIndex = this.lsbSName.Items.Count - 1;
			}
		}

        /// <summary>
        /// 单位改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new unit's roles and departments are loaded before the staff lists, because both
            // staff queries read those selections.
            this.InitRole();  //初始化角色
            this.InitDept();  //初始化科室
            this.BindData();
            this.GetData();	
        }

        /// <summary>
        /// 角色改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the staff lists depend on the role, so the unit and department lists are left
            // as they are.
            this.BindData();
            this.GetData();	
        }

	}
}
