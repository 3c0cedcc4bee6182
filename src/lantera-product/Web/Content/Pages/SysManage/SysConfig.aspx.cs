/*
 * Lets an administrator choose which units go under the IsOpenNoAuthSubsys setting for the flag
 * chosen in ddlIsOpen. lsbHos holds units not chosen and lsbSHos holds chosen ones. On first load
 * GetAllHos fills lsbHos with every unit, then BindData loads the stored settings into view state
 * and moves each unit whose stored flag matches the dropdown into lsbSHos. The four move buttons
 * shift items between the boxes across postbacks. btnSave_Click turns the final split into
 * entities to update, insert or delete. GetAllHos must run before BindData, because BindData looks
 * up its items in lsbHos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Prisavia.Common.UI;
using Prisavia.Utilities;
using System.Web.Services;

namespace WebView
{
    public partial class SysConfig : WebViewPageBase
    {
        /// <summary>
        /// Held in view state so btnSave_Click can match the entries loaded by BindData. When
        /// nothing is stored, it returns a new empty list that is never written back.
        /// </summary>
        private List<SysConfigEntity> ConfigList
        {
            get
            {
                if (this.ViewState["SysConfig"] == null)
                    return new List<SysConfigEntity>();
                else
                    return this.ViewState["SysConfig"] as List<SysConfigEntity>;
            }
            set { this.ViewState["SysConfig"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on first load, so that postbacks do not rebuild the boxes and wipe the user's
            // moves.
            if (!IsPostBack)
            {
                GetAllHos();
                BindData();
            }
        }
        /// <summary>
        /// 获取全部本企业的机构
        /// </summary>
        private void GetAllHos()
        {
            System.Data.DataTable dt = GeneralFacadeProxy.GetUnits("", "", "", "");
            // Cleared first because ddlIsOpen_SelectedIndexChanged calls this again, and the list
            // would otherwise fill with duplicates.
            lsbHos.Items.Clear();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                lsbHos.Items.Add(new ListItem(row["HosName"].ToString(), row["Id"].ToString()));
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            ConfigList = this.EntityFacadeProxy.GetSysConfig();
            var lstOpenSys = ConfigList.Where(x => x.ParameterCode == "IsOpenNoAuthSubsys");
            lsbSHos.Items.Clear();
            if (lstOpenSys != null)
            {
                foreach (SysConfigEntity entity in lstOpenSys)
                {
                    // ParameterValue has the form "unitId,flag", for example "12,1" for unit 12
                    // with flag 1. A value without a comma makes index [1] throw.
                    ListItem item = lsbHos.Items.FindByValue(entity.ParameterValue.Split(',')[0]);
                    // Only units whose stored flag equals the dropdown value go into the selected
                    // box.
                    if (item != null && (entity.ParameterValue.Split(',')[1] == ddlIsOpen.SelectedValue))
                        lsbSHos.Items.Add(item);
                    // A unit with any entry leaves lsbHos even when its flag differs. With the
                    // dropdown at "1" and entries "12,1" and "15,0", unit 12 moves to lsbSHos and
                    // unit 15 appears in neither box.
                    if (item != null) lsbHos.Items.Remove(item);
                }
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            List<SysConfigEntity> list = new List<SysConfigEntity>();
            // ConfigCode currently yields just the one code, so only the first branch runs.
            foreach (string item in ConfigCode)
            {
                if (item == "IsOpenNoAuthSubsys")
                {
                    foreach (ListItem li in lsbSHos.Items)
                    {
                        // Matched by code, ignoring case, and by unit id. Find returns the first
                        // match, and a found entry has its flag rewritten to the current dropdown
                        // value.
                        SysConfigEntity config = ConfigList.Find(x => x.ParameterCode.ToLower() == item.ToLower() && x.ParameterValue.Split(',')[0] == li.Value);
                        if (config != null)
                        {
                            config.ParameterValue = li.Value + "," + ddlIsOpen.SelectedValue;
                            list.Add(config);
                        }
                        else
                        {
                            SysConfigEntity entity = new SysConfigEntity()
                            {
                                ParameterCode = item,
                                ParameterName = GetName(item),
                                ParameterValue = li.Value + "," + ddlIsOpen.SelectedValue,
                            };
                            list.Add(entity);
                        }
                    }
                    // Units left unselected that still have an entry are marked with
                    // ProcessMode.Delete, so their stored rows go away. Units hidden by BindData
                    // appear in neither box, so they are neither rewritten nor deleted.
                    foreach (ListItem li in lsbHos.Items)
                    {
                        SysConfigEntity config = ConfigList.Find(x => x.ParameterCode.ToLower() == item.ToLower() && li.Value == x.ParameterValue.Split(',')[0]);
                        if (config != null)
                        {
                            config.HitTestClip.ProcessMode = ProcessMode.Delete;
                            list.Add(config);
                        }
                    }
                }
                else
                {
                    // One entry per code, whose value comes from GetValue.
                    SysConfigEntity config = ConfigList.Find(x => x.ParameterCode.ToLower() == item.ToLower());
                    if (config != null)
                    {
                        config.ParameterValue = GetValue(item);
                        list.Add(config);
                    }
                    else
                    {
                        SysConfigEntity entity = new SysConfigEntity()
                        {
                            ParameterCode = item,
                            ParameterName = GetName(item),
                            ParameterValue = GetValue(item)
                        };
                        list.Add(entity);
                    }
                }
            }
            // When nothing was selected and nothing needs deleting, neither the update call nor
            // the success message happens.
            if (list.Count > 0)
            {
                this.BaseProxy.UpdateList(list);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "保存成功！");
            }
        }
        /// <summary>
        /// A new list is built on every read.
        /// </summary>
        private List<string> ConfigCode
        {
            get
            {
                return new List<string>()
                {
                    "IsOpenNoAuthSubsys",
                };
            }
        }
        /// <summary>
        /// 获取名称
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetName(string code)
        {
            // Unknown codes get an empty name.
            string strName = "";
            switch (code)
            {
                case "IsOpenNoAuthSubsys":
                    strName = "开放未授权的子系统";
                    break;
            }
            return strName;
        }
        /// <summary>
        /// 根据控件ID，获取默认值
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetValue(string code)
        {
            // Unknown codes get an empty value.
            string strValue = "";
            switch (code)
            {
                case "IsOpenNoAuthSubsys":
                    strValue = ddlIsOpen.SelectedValue;
                    break;
            }
            return strValue;
        }
        /// <summary>
        /// Rebuilds both boxes for the new flag from the stored settings, dropping any moves that
        /// were not saved.
        /// </summary>
        protected void ddlIsOpen_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetAllHos();
            BindData();   
        }
        /// <summary>
        /// Moves the selected unit and keeps the selection at the same position. With five items
        /// and index 4 selected, four remain, 4 is not less than 4, so index 3 is selected. An
        /// emptied box gets -1.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            int i = lsbHos.SelectedIndex;
            if (i > -1)
            {
                lsbSHos.Items.Add(lsbHos.SelectedItem);
                lsbSHos.SelectedIndex = lsbSHos.Items.Count - 1;
                lsbHos.Items.Remove(lsbHos.SelectedItem);
                if (i < lsbHos.Items.Count)
                    lsbHos.SelectedIndex = i;
                else
                    lsbHos.SelectedIndex = lsbHos.Items.Count - 1;
            }
        }

        protected void btnAddAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in lsbHos.Items)
                lsbSHos.Items.Add(li);

            // Selects the last item. If both boxes were empty, this is -1.
            lsbSHos.SelectedIndex = lsbSHos.Items.Count - 1;
            lsbHos.Items.Clear();
        }

        /// <summary>
        /// Mirror of btnAdd_Click, moving from the selected box back to the unselected one.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            int i = lsbSHos.SelectedIndex;
            if (i > -1)
            {
                lsbHos.Items.Add(lsbSHos.SelectedItem);
                lsbHos.SelectedIndex = lsbHos.Items.Count - 1;
                lsbSHos.Items.Remove(lsbSHos.SelectedItem);
                if (i < lsbSHos.Items.Count)
                    lsbSHos.SelectedIndex = i;
                else
                    lsbSHos.SelectedIndex = lsbSHos.Items.Count - 1;
            }
        }

        /// <summary>
        /// Mirror of btnAddAll_Click in the other direction.
        /// </summary>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in lsbSHos.Items)
                lsbHos.Items.Add(li);

            lsbHos.SelectedIndex = lsbHos.Items.Count - 1;
            lsbSHos.Items.Clear();
        }
    }
}
