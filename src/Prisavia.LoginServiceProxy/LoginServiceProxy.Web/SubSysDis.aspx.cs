/*
 * Lets a user assign subsystems to a unit by moving them between two list boxes, and lists or
 * deletes existing assignments in a grid. On first load the unit drop-down is filled before
 * BindData, because BindData reads its selected value to split all subsystems into unassigned
 * (lsbSub) and assigned (lsbSSub). The move buttons change only the list boxes. Nothing is stored
 * until Save sends lsbSSub for the selected unit. Each save or delete then reruns BindData and
 * QueryData.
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
using Prisavia.Utilities;
using System.Collections.Generic;
using Prisavia.His.Utilities;

namespace WebView
{
    public class SubSysDis : WebViewPageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;

        protected ButtonA btnSave;
        protected PanelA pnlreg;
        protected DropDownListA ddlUnit;
        protected LabelA lblWaitSelect;
        protected ListBoxA lsbSub;
        protected ButtonA btnAdd;
        protected ButtonA btnAddAll;
        protected ButtonA btnDel;
        protected ButtonA btnDelAll;
        protected LabelA lblSelected;
        protected ListBoxA lsbSSub;
        protected PanelA PanelA1;
        protected CheckBoxA chkHos;
        protected TextBoxA txbHos;
        protected CheckBoxA chkSub;
        protected TextBoxA txbSubsys;
        protected ButtonA btnSelect;
        protected ButtonA btnDelete;
        protected SmartGridViewA sgvList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitDropDown();
                BindData();
                QueryData();
            }

        }
        private void InitDropDown()
        {
            // Units for the current HosCode show HosName and carry Id as their value. BindData and
            // btnSave_Click use that Id as HosCodeId.
            this.ddlUnit.DataSource =
                this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            this.ddlUnit.DataTextField = "HosName";
            this.ddlUnit.DataValueField = "Id";
            this.ddlUnit.DataBind();
        }
        /// <summary>
        /// Every subsystem starts in lsbSub. Each one already assigned to the selected unit is then
        /// found by Id and moved to lsbSSub, so it appears only there.
        /// </summary>
        private void BindData()
        {
            lsbSub.Items.Clear();
            DataTable dtAll = GeneralFacadeProxy.GetAllSubSystem();
            foreach (DataRow row in dtAll.Rows)
            {
                lsbSub.Items.Add(new ListItem(row["SubsysName"].ToString(), row["Id"].ToString()));
            }

            // Only HosCodeId gets a value here. QueryData fills the name fields instead.
            var _dict = new Dictionary<string, string>();
            _dict.Add("HosCodeId", ddlUnit.SelectedValue);
            _dict.Add("HosName", "");
            _dict.Add("SubsysId", "");
            _dict.Add("SubsysNm", "");
            DataTable dtS = this.CallRemote(_ => new EntityFacade().GetRoleSubInfo(_dict));
            lsbSSub.Items.Clear();
            foreach (DataRow row in dtS.Rows)
            {
                ListItem li = lsbSub.Items.FindByValue(row["SubsysId"].ToString());
                lsbSSub.Items.Add(li);
                lsbSub.Items.Remove(li);
            }
        }
        private void QueryData()
        {
            // Uses the trimmed unit-name and subsystem-name boxes and leaves HosCodeId empty, so
            // the grid is not tied to the drop-down's unit.
            var _dict = new Dictionary<string, string>();
            _dict.Add("HosCodeId", "");
            _dict.Add("HosName", txbHos.Text.Trim());
            _dict.Add("SubsysId", "");
            _dict.Add("SubsysNm", txbSubsys.Text.Trim());
            this.sgvList.DataSource =
                this.CallRemote(_ => new EntityFacade().GetRoleSubInfo(_dict));
            this.sgvList.DataBind();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Builds one entity per item in lsbSSub, all with the selected unit. The whole list
            // goes to UpdateRoleSub together with the unit Id.
            var _saveList = new List<RoleSubsysEntity>();
            RoleSubsysEntity roleSubsys;
            foreach (ListItem item in lsbSSub.Items)
            {
                roleSubsys = new RoleSubsysEntity();
                roleSubsys.HosCodeId = ddlUnit.SelectedValue;
                roleSubsys.SubsysId = item.Value;
                _saveList.Add(roleSubsys);
            }
            this.CallRemote(() => new EntityFacade().UpdateRoleSub(_saveList, ddlUnit.SelectedValue));
            this.BindData();
            this.QueryData();
            PageHelp.ShowMessage(this, PageHelp.MessageControlType.Label, "保存成功！");
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {           
            // Keeps the selection at the same position after removal. With 5 items and index 4
            // selected, 4 items remain; 4 is not below 4, so index 3 is selected. With index 1
            // selected, the following item moves into position 1 and is selected.
            int idx = lsbSub.SelectedIndex;
            if (idx > -1)
            {
                lsbSSub.Items.Add(lsbSub.SelectedItem);
                lsbSSub.SelectedIndex = lsbSSub.Items.Count - 1;
                lsbSub.Items.Remove(lsbSub.SelectedItem);
                if (idx < lsbSub.Items.Count)
                    lsbSub.SelectedIndex = idx;
                else
                    lsbSub.SelectedIndex = lsbSub.Items.Count - 1;
            }
        }
        protected void btnAddAll_Click(object sender, EventArgs e)
        {
            // lsbSub is cleared only after the loop, because changing a collection while
            // enumerating it would throw.
            foreach (ListItem item in lsbSub.Items)
                lsbSSub.Items.Add(item);
            lsbSSub.SelectedIndex = lsbSSub.Items.Count - 1;
            lsbSub.Items.Clear();
        }
        /// <summary>
        /// Mirror of btnAdd_Click from lsbSSub back to lsbSub, with the same rule for the selection
        /// left behind.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            int idx = lsbSSub.SelectedIndex;
            if (idx > -1)
            {
                lsbSub.Items.Add(lsbSSub.SelectedItem);
                lsbSub.SelectedIndex = lsbSub.Items.Count - 1;
                lsbSSub.Items.Remove(lsbSSub.SelectedItem);
                if (idx < lsbSSub.Items.Count)
                    lsbSSub.SelectedIndex = idx;
                else
                    lsbSSub.SelectedIndex = lsbSSub.Items.Count - 1;
            }
        }
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem item in lsbSSub.Items)
                lsbSub.Items.Add(item);
            lsbSub.SelectedIndex = lsbSub.Items.Count - 1;
            lsbSSub.Items.Clear();
        }
        /// <summary>
        /// Reloads both list boxes for the newly chosen unit, which drops any moves not yet saved.
        /// </summary>
        protected void ddlHos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            QueryData();
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Rows lacking chkSelect or lblId are skipped. Each entity carries only the lblId text
            // and a Delete mode, and goes through BaseProxy.UpdateList. When nothing is checked,
            // no call or message follows.
            List<RoleSubsysEntity> deleteList = new List<RoleSubsysEntity>();
            foreach (GridViewRow dr in this.sgvList.Rows)
            {
                CheckBox chkBox = dr.FindControl("chkSelect") as CheckBox;
                Label lb = dr.FindControl("lblId") as Label;
                if (chkBox != null && lb != null && chkBox.Checked)
                {
                    RoleSubsysEntity roleSubsys = new RoleSubsysEntity();
                    roleSubsys.Id = lb.Text.Trim();
                    roleSubsys.HitTestClip.ProcessMode = ProcessMode.Delete;
                    deleteList.Add(roleSubsys);
                }
            }
            if (deleteList.Count > 0)
            {
                this.BaseProxy.UpdateList(deleteList);
                this.BindData();
                this.QueryData();
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Label, "删除成功！");
            }
        }
        protected void sgvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data of its own, so the new page shows only after QueryData
            // rebinds it.
            this.sgvList.PageIndex = e.NewPageIndex;
            this.QueryData();
        }
        protected void sgvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string id = e.CommandArgument.ToString();
            // Lower-casing means "del" or "DEL" both delete the assignment whose Id is the command
            // argument. Other commands do nothing.
            if (e.CommandName.ToLower() == "del")
            {
                RoleSubsysEntity entity = new RoleSubsysEntity();
                entity.Id = id;
                entity.HitTestClip.ProcessMode = ProcessMode.Delete;
                this.BaseProxy.UpdateList(new object[] { entity });
                this.BindData();
                this.QueryData();
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Label, "删除成功！");
            }
        }
    }
}
