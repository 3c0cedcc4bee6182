/*
 * Lets a user choose which menu entries from a template unit and subsystem are granted to a unit,
 * moving entries between an available list (lsbMenu) and a selected list (lsbSelect) and then
 * saving the selection. Both lists are rebuilt from flat entity lists on each action.
 * GetRecordSet, CompareTree and the button handlers decide which entries go where. GetParent and
 * InsertParentOrChild pull in ancestors or descendants so each tree stays connected, and BindTree
 * renders the tree as indented items. Between postbacks, state lives only in the list box items,
 * the dropdowns and the unit text boxes. The "Id" query string ties the page to a registration
 * record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Common.Domain;
using Prisavia.Common.UI;
using Prisavia.Utilities;
using Prisavia.His.Utilities;

namespace WebView
{
    /// <summary>
    /// Menu entries form a tree through Parent, which holds the parent's Id, with "0" marking a
    /// top-level entry. Entries with an empty Code act as group headers.
    /// </summary>
    public class MenuDistribute : WebViewPageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA btnSave;
        protected global::Prisavia.Common.UI.PanelA PanelA1;
        protected global::Prisavia.Common.UI.TextBoxA txbHosCode;
        protected global::Prisavia.Common.UI.TextBoxA txbUnitName;
        protected global::Prisavia.Common.UI.TextBoxA txbProvince;
        protected global::Prisavia.Common.UI.TextBoxA txbCity;
        protected global::Prisavia.Common.UI.DropDownListA ddlBNature;
        protected global::Prisavia.Common.UI.PanelA PanelA2;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.DropDownListA ddlSubSys;
        protected global::Prisavia.Common.UI.LabelA lblWaitSelect;
        /// <summary>
        /// Items in lsbMenu and lsbSelect carry "Id,Code" values written by BindTree; handlers
        /// split on the comma to recover the Id, or the Code at index 1.
        /// </summary>
        protected global::Prisavia.Common.UI.ListBoxA lsbMenu;
        protected global::Prisavia.Common.UI.ButtonA btnAdd;
        protected global::Prisavia.Common.UI.ButtonA btnAddAll;
        protected global::Prisavia.Common.UI.ButtonA btnDel;
        protected global::Prisavia.Common.UI.ButtonA btnDelAll;
        protected global::Prisavia.Common.UI.LabelA lblSelected;
        protected global::Prisavia.Common.UI.ListBoxA lsbSelect;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so postbacks keep the user's list and dropdown
            // state.
            if (!IsPostBack)
            {
                InitDropDownList();
                // GetRecordSet reads the dropdown selections, so it must run after
                // InitDropDownList has filled and preselected them.
                GetRecordSet();

                if (!string.IsNullOrEmpty(GetRequestQueryString("Id")))
                {
                    InitHos();
                }
            }
        }

        private void InitHos()
        {
            // A row here means the registration already has a unit code. Its details are shown
            // read-only, and the disabled txbHosCode later tells btnSave_Click not to create a new
            // unit.
            var list = this.CallRemote(_ => new MenuDisFacade().GetRegInfo(GetRequestQueryString("Id")));

            if (list.Rows.Count > 0)
            {
                txbHosCode.Text = list.Rows[0]["Id"].ToString();
                txbProvince.Text = list.Rows[0]["Province"].ToString();
                txbCity.Text = list.Rows[0]["City"].ToString();
                txbUnitName.Text = list.Rows[0]["HosName"].ToString();
                ddlBNature.SelectedValue = list.Rows[0]["BusinessNature"].ToString();

                //控件加只读，不让其修改
                txbHosCode.Enabled = false;
                txbProvince.Enabled = false;
                txbCity.Enabled = false;
                txbUnitName.Enabled = false;
                ddlBNature.Enabled = false;

                //单位列表里去除该单位
                ddlUnit.Items.Remove(ddlUnit.Items.FindByValue(list.Rows[0]["Id"].ToString()));
            }
            else
            {
                //去注册表查询医院信息
                var entity = this.CallRemote(_ => new MenuDisFacade().GetRegister(GetRequestQueryString("Id")));

                if (entity != null)
                {
                    txbUnitName.Text = entity.UnitName;
                    txbProvince.Text = entity.Province;
                    txbCity.Text = entity.City;
                }
            }
        }

        /// <summary>
        /// Fills lsbMenu with the template's entries that are not yet granted and, when an "Id" is
        /// given, fills lsbSelect with the granted ones.
        /// </summary>
        private void GetRecordSet()
        {
            List<HspPermResxEntity> allList = new List<HspPermResxEntity>();

            // The template menu for the selected subsystem and unit; both list boxes are drawn
            // from these entries.
            var list = this.CallRemote(_ => new MenuDisFacade().GetMenu(ddlSubSys.SelectedValue, ddlUnit.SelectedValue));

            if (!string.IsNullOrEmpty(GetRequestQueryString("Id")))
            {
                allList = this.CallRemote(_ => new MenuDisFacade().GetRecordSet(GetRequestQueryString("Id")));

                lsbSelect.Items.Clear();

                // Granted records of the current subsystem that have a Code are matched to
                // template entries by Code, so lsbSelect only shows entries the template also has.
                var currentList = (allList.Count <= 0 ? new List<HspPermResxEntity>() : allList.Where(x => x.SubsysId == ddlSubSys.SelectedValue)).Where(x => !string.IsNullOrEmpty(x.Code));
                List<HspPermResxEntity> resultList = new List<HspPermResxEntity>();

                foreach (var item in currentList)
                {
                    var match = list.Find(x => x.Code == item.Code);
                    if (match != null) resultList.Add(match);
                }

                List<HspPermResxEntity> resultWithParents = new List<HspPermResxEntity>();
                resultWithParents.AddRange(resultList);
                // Ancestors are added so BindTree can reach each match from a top-level entry.
                // Matches and parents are the same objects from list, so Distinct drops an
                // ancestor shared by two matches.
                resultWithParents.AddRange(GetParent(list, resultList, new List<HspPermResxEntity>()));

                BindTree(resultWithParents.Distinct(), " ", "0", lsbSelect);
            }

            lsbMenu.Items.Clear();
            // allList is empty without an "Id", so CompareTree then leaves the full template
            // available.
            BindTree(CompareTree(list, allList), " ", "0", lsbMenu);
        }

        /// <summary>
        /// Walks up from each item, adding every ancestor found in allList until a top-level entry
        /// is reached, and returns the same result list it was given. Example: C under B under A
        /// under "0" gives [B, A]; if a parent Id is not in allList, the walk stops there.
        /// </summary>
        private List<HspPermResxEntity> GetParent(List<HspPermResxEntity> allList, List<HspPermResxEntity> list, List<HspPermResxEntity> result)
        {
            foreach (var item in list)
            {
                var subItem = allList.Find(x => x.Id == item.Parent);
                if (subItem != null)
                {
                    if (subItem.Parent == "0")
                        result.Add(subItem);
                    else
                    {
                        result.Add(subItem);
                        GetParent(allList, new List<HspPermResxEntity>() { subItem }, result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes from list every entry whose Code occurs in compare, whatever its subsystem, and
        /// modifies the caller's list in place. resultList keeps the untouched copy that RemoveList
        /// uses to restore ancestors.
        /// </summary>
        private List<HspPermResxEntity> CompareTree(List<HspPermResxEntity> list, List<HspPermResxEntity> compare)
        {
            var currentItemList = compare.Where(x => !string.IsNullOrEmpty(x.Code));

            List<HspPermResxEntity> resultList = new List<HspPermResxEntity>();

            resultList.AddRange(list);

            foreach (var item in currentItemList)
                list.RemoveAll(x => x.Code == item.Code);

            //解决当php_permres_x里面有像A&E诊断信息这种按住Ctrl键添加的菜单，使用删除相同code方式删除php_usercategory_x没有的菜单，导致其父菜单也被删除掉。
            List<HspPermResxEntity> newList = RemoveList(list, resultList);

            return newList;
        }

        /// <summary>
        /// Keeps only the remaining entries that have a Code, then adds their ancestors from the
        /// full copy. A header with no remaining coded descendant therefore drops out, while
        /// headers still needed as parents come back.
        /// </summary>
        private List<HspPermResxEntity> RemoveList(List<HspPermResxEntity> list, List<HspPermResxEntity> resultList)
        {
            List<HspPermResxEntity> newList = new List<HspPermResxEntity>();
            var parentList = list.Where(x => !string.IsNullOrEmpty(x.Code));

            newList.AddRange(parentList);
            newList.AddRange(GetParent(resultList, parentList.ToList(), new List<HspPermResxEntity>()));

            return newList.ToList().Distinct().ToList();
        }

        /// <summary>
        /// Depth-first, it adds the children of parentId in Id order, then their children right
        /// after each one. An entry appears only if every ancestor down from a top-level entry is
        /// in list; orphans are never reached.
        /// </summary>
        private void BindTree(IEnumerable<HspPermResxEntity> list, string blank, string parentId, System.Web.UI.WebControls.ListBox lsb)
        {
            List<HspPermResxEntity> listSub = list.Where(parent => parent.Parent == parentId).OrderBy(item => item.Id).ToList();

            // i is always j + 1, so listSub.Count == i marks the last sibling, which gets "└ " and
            // a blank continuation instead of "├ " and "│  ".
            int i = 1;

            for (int j = 0; j < listSub.Count; j++)
            {
                string t = blank;
                string temp = blank;
                ListItem li = new ListItem();

                // Example: top-level A with children B and C shows "A", then " ├ B" and " └ C",
                // each prefixed by one non-breaking space taken from A's continuation. C's
                // children indent three non-breaking spaces further.
                if (listSub.Count == i) { t += "└ "; if (parentId == "0") temp += "&nbsp;"; else temp += "&nbsp;&nbsp;&nbsp;"; }
                else { t += "├ "; temp += "│  "; }

                if (parentId == "0") li.Text = listSub[j].Name;
                else li.Text = Server.HtmlDecode(t) + listSub[j].Name;

                li.Value = listSub[j].Id + "," + listSub[j].Code;
                lsb.Items.Add(li);
                //控制递归添加层级
                BindTree(list, temp, listSub[j].Id, lsb);
                i++;
            }
        }

        private void InitDropDownList()
        {
            ddlUnit.DataSource = GeneralFacadeProxy.GetUnits("", "", "", "");
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();

            ddlSubSys.DataSource = GeneralFacadeProxy.GetSubsysInfo("", "", "");
            ddlSubSys.DataTextField = "SubsysName";
            ddlSubSys.DataValueField = "Id";
            ddlSubSys.DataBind();

            if (ddlUnit.Items.Count > 0)
            {
                // A fixed unit Id is preselected when the list contains it; otherwise the first
                // unit is used.
                var item = ddlUnit.Items.FindByValue("5282000001");
                if (item == null)
                    ddlUnit.SelectedIndex = 0;
                else
                    ddlUnit.SelectedValue = item.Value;
            }
            if (ddlSubSys.Items.Count > 0)
                ddlSubSys.SelectedIndex = 0;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Moves the selected available entry to lsbSelect together with its ancestors and its
            // whole subtree, then rebuilds both lists.
            if (lsbMenu.SelectedIndex > -1)
            {
                List<HspPermResxEntity> resultList = new List<HspPermResxEntity>();
                List<HspPermResxEntity> _currentList = new List<HspPermResxEntity>();
                var list = this.CallRemote(_ => new MenuDisFacade().GetMenu(ddlSubSys.SelectedValue, ddlUnit.SelectedValue));
                // An unfiltered menu is used to look up entries already in lsbSelect, so
                // selections survive even when they are not in the current template list.
                var menuList = this.CallRemote(_ => new MenuDisFacade().GetMenu("", ""));
                string _value = lsbMenu.SelectedValue.Split(',')[0];
                // Lazy query matching the chosen entry and its direct children. It is enumerated
                // again by Count() and ElementAt(), which stays consistent because list is not
                // changed.
                var selectedList = list.Where(xx => xx.Parent == _value || xx.Id == _value);

                foreach (var x in selectedList)
                {
                    resultList.Add(x);
                    // The chosen entry pulls in its ancestor chain (mode "1"), and each direct
                    // child pulls in all its descendants (mode "2").
                    if (x.Id == _value && x.Parent != "0")
                        InsertParentOrChild(resultList, list, x.Parent, "1");
                    else if (x.Id != _value)
                        InsertParentOrChild(resultList, list, x.Id, "2");
                }

                foreach (ListItem item in lsbSelect.Items)
                {
                    var selectItem = menuList.Find(xx => xx.Id == item.Value.Split(',')[0]/*选中的Sub*/);

                    if (selectItem != null && !resultList.Exists(xx => xx.Id == selectItem.Id))
                        resultList.Add(selectItem);
                }

                lsbSelect.Items.Clear();
                BindTree(resultList, " ", "0", lsbSelect);

                foreach (ListItem item in lsbMenu.Items)//menu
                {
                    _currentList.Add(list.Find(xx => xx.Id == item.Value.Split(',')[0]));
                }

                // Only the chosen entry and its direct children are removed. Deeper descendants
                // stay in _currentList, but with their parent gone BindTree never reaches them.
                for (int i = 0; i < selectedList.Count(); i++)
                {
                    _currentList.Remove(selectedList.ElementAt(i));
                }

                // Removes headers (empty Code) that have no child left in the list. i-- keeps the
                // index on the element that shifted into the removed slot.
                for (int i = 0; i < _currentList.Count; i++)
                {
                    if (string.IsNullOrEmpty(_currentList[i].Code))
                    {
                        var child = _currentList.Find(xx => xx.Parent == _currentList[i].Id);

                        if (child == null)
                            _currentList.RemoveAt(i--);
                    }
                }

                lsbMenu.Items.Clear();
                BindTree(_currentList, " ", "0", lsbMenu);
                lsbSelect.SelectedIndex = lsbSelect.Items.Count > 0 ? lsbSelect.Items.Count - 1 : -1;

                // A lone header remaining in the available list has nothing under it, so it is
                // removed.
                if (lsbMenu.Items.Count == 1 && string.IsNullOrEmpty(lsbMenu.Items[0].Value.Split(',')[1]))
                        lsbMenu.Items.Remove(lsbMenu.Items[0]);
            }
        }

        /// <summary>
        /// Mode "1" climbs from parentId through each ancestor up to a top-level entry. Any other
        /// mode descends, adding every entry under parentId recursively. Example: mode "2" on A
        /// with child B and grandchild C adds B then C.
        /// </summary>
        private void InsertParentOrChild(List<HspPermResxEntity> resultList, List<HspPermResxEntity> list, string parentId, string mode)
        {
            List<HspPermResxEntity> currentList = new List<HspPermResxEntity>();

            if (mode.Equals("1"))
                currentList = list.Where(xx => xx.Id == parentId && parentId != "0").ToList();
            else
                currentList = list.Where(xx => xx.Parent == parentId).ToList();

            foreach (var item in currentList)
            {
                resultList.Add(item);
                if (mode.Equals("1"))
                    InsertParentOrChild(resultList, list, item.Parent, mode);
                else
                    InsertParentOrChild(resultList, list, item.Id, mode);
            }
        }

        /// <summary>
        /// Moves the whole template to lsbSelect. lsbMenu is used as scratch space so BindTree can
        /// format the items, then it is emptied.
        /// </summary>
        protected void btnAddAll_Click(object sender, EventArgs e)
        {
            lsbSelect.Items.Clear();
            lsbMenu.Items.Clear();

            var list = this.CallRemote(_ => new MenuDisFacade().GetMenu(ddlSubSys.SelectedValue, ddlUnit.SelectedValue));

            // Top-level headers with no direct child are dropped so empty groups are not granted.
            // FindAll returns a separate list, so removing from list during the loop is allowed.
            var parentList = list.FindAll(x => x.Parent == "0" && string.IsNullOrEmpty(x.Code));
            foreach (var item in parentList)
            {
                if (!list.Exists(x => x.Parent == item.Id)) list.Remove(item);
            }

            BindTree(list, " ", "0", lsbMenu);

            foreach (ListItem item in lsbMenu.Items)
            {
                lsbSelect.Items.Add(item);
            }

            lsbMenu.Items.Clear();
        }

        /// <summary>
        /// Mirror of btnAdd_Click: the chosen granted entry, its ancestors and its subtree go back
        /// to lsbMenu, and the remaining selection is rebuilt.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            if (lsbSelect.SelectedIndex > -1)
            {
                List<HspPermResxEntity> resultList = new List<HspPermResxEntity>();
                List<HspPermResxEntity> _currentList = new List<HspPermResxEntity>();
                var list = this.CallRemote(_ => new MenuDisFacade().GetMenu(ddlSubSys.SelectedValue, ddlUnit.SelectedValue));
                var menuList = this.CallRemote(_ => new MenuDisFacade().GetMenu("", ""));
                string _value = lsbSelect.SelectedValue.Split(',')[0];
                var selectedList = list.Where(xx => xx.Parent == _value || xx.Id == _value);

                foreach (var x in selectedList)
                {
                    resultList.Add(x);
                    if (x.Id == _value && x.Parent != "0")
                        InsertParentOrChild(resultList, list, x.Parent, "1");
                    else if (x.Id != _value)
                        InsertParentOrChild(resultList, list, x.Id, "2");
                }

                foreach (ListItem item in lsbMenu.Items)
                {
                    var selectItem = menuList.Find(xx => xx.Id == item.Value.Split(',')[0]/*选中的Sub*/);

                    if (selectItem != null && !resultList.Exists(xx => xx.Id == selectItem.Id))
                        resultList.Add(selectItem);
                }

                lsbMenu.Items.Clear();
                BindTree(resultList, " ", "0", lsbMenu);

                foreach (ListItem item in lsbSelect.Items)//menu
                {
                    _currentList.Add(list.Find(xx => xx.Id == item.Value.Split(',')[0]));
                }

                for (int i = 0; i < selectedList.Count(); i++)
                {
                    _currentList.Remove(selectedList.ElementAt(i));
                }

                for (int i = 0; i < _currentList.Count; i++)
                {
                    if (string.IsNullOrEmpty(_currentList[i].Code))
                    {
                        var child = _currentList.Find(xx => xx.Parent == _currentList[i].Id);

                        if (child == null)
                            _currentList.RemoveAt(i--);
                    }
                }

                lsbSelect.Items.Clear();
                BindTree(_currentList, " ", "0", lsbSelect);

                lsbMenu.SelectedIndex = lsbMenu.Items.Count > 0 ? lsbMenu.Items.Count - 1 : -1;

                if (lsbSelect.Items.Count == 1 && string.IsNullOrEmpty(lsbSelect.Items[0].Value.Split(',')[1]))
                    lsbSelect.Items.Remove(lsbSelect.Items[0]);
            }
        }

        /// <summary>
        /// Clears every grant on screen and shows the full template as available again, without
        /// top-level headers that have no children.
        /// </summary>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            lsbSelect.Items.Clear();
            lsbMenu.Items.Clear();

            var list = this.CallRemote(_ => new MenuDisFacade().GetMenu(ddlSubSys.SelectedValue, ddlUnit.SelectedValue));

            var parentList = list.FindAll(x => x.Parent == "0" && string.IsNullOrEmpty(x.Code));
            foreach (var item in parentList)
            {
                if (!list.Exists(x => x.Parent == item.Id)) list.Remove(item);
            }

            BindTree(list, " ", "0", lsbMenu);
        }

        /// <summary>
        /// Saves the current selection. When txbHosCode is editable, it also creates the unit code
        /// and links it to the registration.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            var hospCode = txbHosCode.Text.Trim();
            // A new unit code must not already belong to a unit; the save stops with a message
            // when it does.
            if (txbHosCode.Enabled && !string.IsNullOrEmpty(hospCode))
            {
                var unit = GeneralFacadeProxy.GetUnitsById(hospCode);

                if (unit != null)
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.Client, "该单位编码已被使用！");
                    return;
                }
            }

            var idList = new List<string>();
            List<HspPermResxEntity> _currentList = new List<HspPermResxEntity>();

            foreach (ListItem item in lsbSelect.Items)
            {
                idList.Add(item.Value.Split(',')[0]);
            }

            if (idList.Count > 0)
            {
                var list = this.CallRemote(_ => new MenuDisFacade().GetMenu("", ""));

                var _selectedList = list.Where(x => idList.Contains(x.Id)).ToList();

                if (_selectedList.Count > 0)
                {
                    // Starting from top-level entries, UpdateList collects the selected entries
                    // whose whole ancestor chain is also selected, re-parented for insertion under
                    // the unit. Selected entries whose parent is not selected are not saved.
                    UpdateList(_selectedList, _currentList, "0", "0");
                }
            }

            var al = new ArrayList();

            if (txbHosCode.Enabled && !string.IsNullOrEmpty(txbHosCode.Text.Trim()))
            {
                HosCodeEntity entity = new HosCodeEntity();
                entity.HitTestClip.IsOpenIdHolder = true;
                entity.Id = txbHosCode.Text.Trim();
                entity.HosName = txbUnitName.Text.Trim();
                entity.Province = txbProvince.Text.Trim();
                entity.City = txbCity.Text.Trim();
                // The business nature dropdown value must be numeric for Convert.ToInt32.
                entity.BusinessNature = Convert.ToInt32(ddlBNature.SelectedValue);
                entity.State = "2";
                entity.HitTestClip.ProcessMode = ProcessMode.Insert;

                RegHosEntity regEntity = new RegHosEntity();
                regEntity.HosCodeId = entity.Id;
                regEntity.UnitRegisterId = GetRequestQueryString("Id");

                al.Add(entity);
                al.Add(regEntity);
            }

            // The unit code and registration link, when present, are placed ahead of the menu rows
            // in the single list sent to UpdateMenu.
            al.AddRange(_currentList);

            this.CallRemote(() => new MenuDisFacade().UpdateMenu(al, ddlSubSys.SelectedValue, txbHosCode.Text.Trim()));

            // The page is reloaded from the stored data after saving so both lists and the unit
            // fields reflect what was stored.
            InitHos();

            lsbSelect.Items.Clear();
            GetRecordSet();

            PageHelp.ShowMessage(this, PageHelp.MessageControlType.Client, "保存成功！");
        }

        /// <summary>
        /// For each selected child of parentId, depth-first, it stamps the unit code and Insert
        /// mode and sets Parent to newParentId. Children are found by the Id the entry had before
        /// OpenIdHolder(), and they take the Id the entry holds afterwards as their new parent.
        /// </summary>
        private void UpdateList(List<HspPermResxEntity> list, List<HspPermResxEntity> resultList, string parentId, string newParentId)
        {
            var children = list.Where(x => x.Parent == parentId);

            foreach (var x in children)
            {
                var oldCode = x.Id;
                x.HosCode = txbHosCode.Text.Trim();
                x.HitTestClip.DataHosCode = x.HosCode;
                x.HitTestClip.OpenIdHolder();
                x.HitTestClip.ProcessMode = ProcessMode.Insert;
                x.Parent = newParentId;
                resultList.Add(x);

                UpdateList(list, resultList, oldCode, x.Id);
            }
        }

        /// <summary>
        /// GetRecordSet refills lsbSelect only when an "Id" is given, so the list is cleared first
        /// in case it is not refilled.
        /// </summary>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            lsbSelect.Items.Clear();
            GetRecordSet();
        }

        protected void ddlSubSys_SelectedIndexChanged(object sender, EventArgs e)
        {
            lsbSelect.Items.Clear();
            GetRecordSet();
        }
    }
}
