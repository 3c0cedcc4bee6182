/*
 * Edits or creates one department. With an id query value, the form is filled from the stored
 * department and saving updates it; without one, saving adds a new department. The
 * parent-department list holds the departments of the unit selected in ddlUnit, so it is rebuilt
 * whenever that unit is set or changed. button_Click copies the form into an HspDepartmentEntity,
 * working out the order number and parent id, then sends script that calls parent.update and
 * parent.CloseFloatDiv. Entering a name fills the PY and WB code fields from it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Utilities;
using System.Collections.Generic;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;

namespace WebView.department
{
	public partial class DeptSetup : WebViewPageBase
	{

        protected void Page_Load(object sender, EventArgs e)
		{
			// The form loads only on the first request, and InitUnit runs before
			// InitDDLParentTitle because the parent list is filtered by the selected unit.
			if (!IsPostBack)
			{
                InitUnit();                         //初始化医院单位
				this.InitDDLParentTitle();			//初始化上级科室
				if (base.GetRequestQueryString("id") != null)
				{
					BindData();
				}
				else
				{
                    // A new department starts with an added empty entry selected, so no parent is
                    // chosen.
                    this.ddlParentTitle.Items.Add("");
                    this.ddlParentTitle.SelectedValue = "";
				}
			}
		}

        /// <summary>
        /// 初始化医院
        /// </summary>
        public void InitUnit()
        {
            this.ddlUnit.DataSource = Extensions.CallRemote(this, _ => new EntityFacade().GetRelateHos(HosCode));

            this.ddlUnit.DataTextField = "HosName";
            this.ddlUnit.DataValueField = "Id";
            this.ddlUnit.DataBind();
        }

		/// <summary>
		/// 绑定科室信息
		/// </summary>
		public void BindData()
		{
			HspDepartmentEntity deptEntity = GeneralFacadeProxy.GetDeptById(base.GetRequestQueryString("id"));
			// This item matches the edited department by Text and Value, the fields
			// ListItemCollection.Remove compares, so the department is not offered as its own
			// parent.
			ListItem selectedItemtxt= new ListItem();
			selectedItemtxt.Text = deptEntity.Name;
			selectedItemtxt.Value = base.GetRequestQueryString("id");
            // The unit is set from the record before the parent list is rebuilt, so the list holds
            // that unit's departments instead of the first unit's.
            this.ddlUnit.SelectedValue = deptEntity.HosCode;
            InitDDLParentTitle();
			this.ddlParentTitle.Items.Remove(selectedItemtxt);
            this.txbName.Text = deptEntity.Name;
            this.txbEName.Text = deptEntity.EName;
            this.txbSName.Text = deptEntity.ShortName;
            this.txbPosition.Text = deptEntity.Position;
            this.txbCode.Text = deptEntity.Code;
			this.txbSortNo.Text = deptEntity.OrderNum.ToString();
            this.txbPYCode.Text = deptEntity.PYCode;
            this.txbWBCode.Text = deptEntity.WBCode;
            this.txbCusCode.Text = deptEntity.CusCode;
            this.txbCusCode2.Text = deptEntity.CusCode2;
            this.txbStdCode.Text = deptEntity.StdCode;
			this.ddlDeptType.SelectedValue = deptEntity.DeptType;
			this.ddlState.SelectedValue = deptEntity.State.ToString();
            this.fckIntro.Value = deptEntity.Introduction;

			// A ParentId of "0" marks a top-level department; any other value checks the
			// sub-department radio and selects that parent.
			if (deptEntity.ParentId != "0")
			{
				this.isSubDept.Checked = true;
				this.isnotSubDept.Checked = false;
				this.ddlParentTitle.SelectedValue = deptEntity.ParentId;
			}
        }

		/// <summary>
		/// 初始化上级科室
		/// </summary>
		public void InitDDLParentTitle()
		{
			this.ddlParentTitle.Items.Clear();
            this.ddlParentTitle.DataSource = this.PermissionFacadeProxy.GetAllDepts(1, this.PermissionType, this.ddlUnit.SelectedValue);
			this.ddlParentTitle.DataTextField = "Name";
			this.ddlParentTitle.DataValueField = "Id";
			this.ddlParentTitle.DataBind();
		}

		protected void button_Click(object sender, EventArgs e)
		{
			HspDepartmentEntity de = new HspDepartmentEntity();
			// With an id in the query, the entity keeps that id and is updated below; otherwise it
			// has no id and is added.
			if (base.GetRequestQueryString("id") != null)
			{
				string id = base.GetRequestQueryString("id");
				de.Id = id;
				
			}
            de.Name = this.txbName.Text.Trim();
            de.EName = this.txbEName.Text.Trim();
            de.ShortName = this.txbSName.Text.Trim();
            de.Position = this.txbPosition.Text.Trim();
            de.PYCode = this.txbPYCode.Text.Trim();
            de.WBCode = this.txbWBCode.Text.Trim();
            de.CusCode = this.txbCusCode.Text.Trim();
            de.CusCode2 = this.txbCusCode2.Text.Trim();
            de.StdCode = this.txbStdCode.Text.Trim();
            de.DeptType = this.ddlDeptType.SelectedValue;
		    de.HosCode = this.ddlUnit.SelectedValue;
            de.Code = this.txbCode.Text.Trim();
            de.DeptType = this.ddlDeptType.SelectedValue;
            de.Introduction = this.fckIntro.Value;
            // Blank sort text gives 999, a value of zero gives 0, and any other text is converted,
            // e.g. " 12 " gives 12. Non-numeric text makes Convert.ToInt32 throw a
            // FormatException.
            if (this.txbSortNo.Text.Trim() != "")
		    {
                if (Convert.ToInt32(this.txbSortNo.Text.Trim()) == 0)
	            {
                    de.OrderNum = 1;
                    de.OrderNum = 0;
	            }
                else
                {
                    de.OrderNum = System.Convert.ToInt32(this.txbSortNo.Text.Trim());
                }
		    }
            else
                de.OrderNum = 999; 
            if (this.ddlState.SelectedValue == "0")
                de.State = 1;
            // State is stored as the integer value of the selected ddlState entry.
            de.State = System.Convert.ToInt32(this.ddlState.SelectedValue);
			// The parent is taken from the list only when the sub-department radio is checked;
			// otherwise "0" is stored, which is the top-level value BindData reads back.
			if (this.isSubDept.Checked)
			{
				de.ParentId = this.ddlParentTitle.SelectedValue;
			}
			else
			{
				de.ParentId = "0";
			}
			
			if (base.GetRequestQueryString("id") != null)
				this.EntityFacadeProxy.UpdateHspDept(de);
			else
                this.EntityFacadeProxy.AddHspDeptEntity(de);

			
			// The script needs the page to be hosted by a parent window that defines update and
			// CloseFloatDiv.
			PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "alert('保存成功！');parent.update();parent.CloseFloatDiv();");
        }

        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A unit change rebuilds the parent list for the new unit and selects an empty entry,
            // as for a new department.
            this.InitDDLParentTitle();			//初始化上级科室
            this.ddlParentTitle.Items.Add("");
            this.ddlParentTitle.SelectedValue = "";
        }

        protected void txbName_TextChanged(object sender, EventArgs e)
        {
            // Codes are regenerated only for a non-blank name, so clearing the name leaves the
            // previous codes in place.
            if (!string.IsNullOrEmpty(this.txbName.Text.Trim()))
            {
                this.txbPYCode.Text = PingYinWbCode.GetPY(this.txbName.Text.Trim(), true);
                this.txbWBCode.Text = PingYinWbCode.GetWBCode(this.txbName.Text.Trim());
            }
        }
	}

		
}
