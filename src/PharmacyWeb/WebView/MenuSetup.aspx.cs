/*
 * Lets a user create or edit one menu record (an HspPermResxEntity) for a chosen unit and
 * subsystem. On first load the unit, subsystem and parent-menu dropdowns are bound in cascade
 * order, and an "id" in the query string switches the page to edit mode through Show. Changing the
 * unit rebuilds subsystems and then parents, and changing the subsystem rebuilds parents only.
 * ButtonA1_Click validates the form, builds the entity from the controls, and updates it when an
 * id is present or adds it otherwise. ShowOk then sends script that shows the optional divs again,
 * refreshes the parent window and closes the floating dialog.
 */
using Prisavia.Common.Domain;
using Prisavia.Common.UI;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace WebView
{
    public partial class MenuSetup : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request, so the selections and view state the user
            // set are kept on postback.
            if (!IsPostBack)
            {
                // Order matters here: InitSubsys reads the unit selection, and InitParentTitle
                // reads both the unit and the subsystem selections.
                InitUnit();
                InitSubsys();
                InitParentTitle();
                // When an id is present the page edits that record, and Save later updates it
                // instead of adding a new one.
                if (GetRequestQueryString("id") != null)
                {
                    string id = GetRequestQueryString("id");
                    Show(id);
                }
            }
        }

        public void InitUnit()
        {
            ddlUnit.DataSource = this.CallRemote(f => f.GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }

        public void InitSubsys()
        {
            // When IsOpenSubsys holds for the selected unit, every subsystem is listed using empty
            // filters; otherwise only that unit's subsystems are listed.
            if (IsOpenSubsys(ddlUnit.SelectedValue))
            {
                ddlSubsys.DataSource = GeneralFacadeProxy.GetSubsysInfo("", "", "");
            }
            else
            {
                ddlSubsys.DataSource = this.CallRemote(f => f.GetSubInfo(ddlUnit.SelectedValue));
            }
            ddlSubsys.DataTextField = "SubsysName";
            ddlSubsys.DataValueField = "Id";
            ddlSubsys.DataBind();

        }

        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ddlSubsys.SelectedValue))
            {
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "子系统不能为空！");
                return;
            }
            // The tab-nesting check runs only for a sub-menu with a chosen parent that is itself
            // marked as a tab. Both branches show the same alert and differ only in which hidden
            // divs they show again.
            if (isSubMenu.Checked&&ddlParentTitle.SelectedValue!=""&&isTab.Checked)
            {
                if (this.MenuFacadeProxy.IsTabControl(ddlParentTitle.SelectedValue))
                {
                    if (isSubMenu.Checked && isDesktop.Checked)
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';document.getElementById('divDesktopIoc').style.display='block';alert('父窗体是卡组窗体，子窗体不能是卡组窗体！');");
                        return;
                    }

                    if (isSubMenu.Checked && !isDesktop.Checked)
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';alert('父窗体是卡组窗体，子窗体不能是卡组窗体！');");
                        return;
                    }

                }
            
            }
            int number;
            // The parsed value is thrown away, because this check only ensures that the int.Parse
            // calls below cannot fail. A blank sort number is allowed.
            if (!int.TryParse(txtWidth.Text.Trim(), out number) || !int.TryParse(txtHeight.Text.Trim(), out number)
                || (txtSortNo.Text.Trim() != "" && !int.TryParse(txtSortNo.Text.Trim(), out number)))
            {
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "宽、高和顺序号必须是整数！");
                return;
            }
            // An empty parent value is the blank entry InitParentTitle adds, so it means no parent
            // was chosen.
            if (isSubMenu.Checked && ddlParentTitle.SelectedValue == "")
            {
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "请选择上级菜单！");
                return;
            }
            int width = 0;
            HspPermResxEntity menu = new HspPermResxEntity();
            if (GetRequestQueryString("id") != null)
            {
                menu.Id = GetRequestQueryString("id");
           }

            menu.Name = txtTitle.Text.Trim();
            menu.MenuTitle = txtMenuTitle.Text.Trim();
            if (isFullScreen.Checked)
            {
                // Full screen is stored as a negative width, so a width of 800 is saved as -800.
                // Show strips the sign again when the record is loaded.
                width = int.Parse("-" + txtWidth.Text.Trim());
 
            }
            else
            width = int.Parse(txtWidth.Text.Trim());
            menu.Width = width;
            menu.Height = int.Parse(txtHeight.Text.Trim());
            menu.Code = txtSrc.Text.Trim();
            // Top-level menus use parent "0", the same root id that BindTree starts from and that
            // Show tests.
            if (isSubMenu.Checked)
            menu.Parent = ddlParentTitle.SelectedValue;
            else
                menu.Parent = "0";            //默认0

            // Flags are stored as the strings "是" (yes) and "否" (no), and Show compares against
            // the same values.
            if(isTab.Checked)
            menu.IsTabControl = "是";
            else
                menu.IsTabControl = "否";

            if (isDesktop.Checked)
            {
                menu.IsDesktop = "是";
                menu.DesktopIcon = txtDesktopIoc.Text.Trim();
            }
            else
                menu.IsDesktop = "否"; //IsDesktop 设置默认为否

            // A blank sort number is saved as 0.
            if (txtSortNo.Text.Trim() == "")
            {
                menu.SortNO = 0;
            }
            else
                menu.SortNO = int.Parse(txtSortNo.Text.Trim());
            menu.SubsysId = ddlSubsys.SelectedValue;
            menu.HosCode = ddlUnit.SelectedValue;
            if (GetRequestQueryString("id") != null)
            {
                this.EntityFacadeProxy.UpdateHspPerm(menu);
                ShowOk();
            }
            else
            {
                this.EntityFacadeProxy.AddHspPermEntity(menu);
                ShowOk(); 
            }

        }

        /// <summary>
        /// Exactly one of the four radio combinations matches, so exactly one script is sent. It
        /// shows again the divs for the current choices, alerts success, then calls parent.update
        /// and parent.CloseFloatDiv in the hosting window.
        /// </summary>
        public void ShowOk()
        {
            if (isSubMenu.Checked && isDesktop.Checked)
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';document.getElementById('divDesktopIoc').style.display='block';alert('保存成功！');parent.update();parent.CloseFloatDiv();");
            }
            if (isSubMenu.Checked && !isDesktop.Checked)
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';alert('保存成功！');parent.update();parent.CloseFloatDiv();");
            }
            if (!isSubMenu.Checked && isDesktop.Checked)
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divDesktopIoc').style.display='block';alert('保存成功！');parent.update();parent.CloseFloatDiv();");
            }
            if (!isSubMenu.Checked && !isDesktop.Checked)
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "alert('保存成功！');parent.update();parent.CloseFloatDiv();");                                      
            }
         
        
        }

        //父窗体
        public void InitParentTitle()
        {
            // Clearing first stops repeated calls from the change handlers from appending the list
            // again.
            ddlParentTitle.Items.Clear();
            if (!string.IsNullOrEmpty(ddlSubsys.SelectedValue))
            {
                List<HspPermResxEntity> list = this.CallRemote(f => f.GetWebFromSet(ddlSubsys.SelectedValue, ddlUnit.SelectedValue));
                // The tree starts from the root parent id "0" with a one-space indent.
                BindTree(list, " ", "0", ddlParentTitle);
                //如果编辑的项目，不应该选择本身做为父窗口
                if (GetRequestQueryString("id") != null)
                {
                    var webr = MenuFacadeProxy.GetWebFromSetById(GetRequestQueryString("id"));
                    // While editing, the record itself is removed from the list so it cannot
                    // become its own parent.
                    ddlParentTitle.Items.Remove(ddlParentTitle.Items.FindByValue(webr.Id));

                }
                // The blank entry is added last and selected, so by default no parent is chosen.
                ddlParentTitle.Items.Add("");
                ddlParentTitle.SelectedValue = "";
            }

        }

        /// <summary>
        /// Adds the items to the dropdown depth-first: each item is followed at once by its
        /// subtree, so the flat list reads as an indented tree. Children are ordered by Id as
        /// strings. Non-last children get "├ " and pass "│  " down to their descendants. The last
        /// child gets "└ " and passes spaces down, so no line continues below it. For example, a
        /// single root A with children B and C lists A, then B with "├ ", then C with "└ ".
        /// </summary>
        private void BindTree(List<HspPermResxEntity> list, string blank, string parentId, System.Web.UI.WebControls.DropDownList ddl)
        {



            List<HspPermResxEntity> items = list.Where(parent => parent.Parent == parentId).OrderBy(item => item.Id).ToList();
            int n = 1;
            for (int i = 0; i < items.Count; i++)
            {
                string itemText = blank;
                string itemblank = blank;
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                // n is always i + 1, so this branch is taken only for the last sibling.
                if (items.Count == n)
                {
                    itemText = itemText + "└ ";
                    if (parentId == "0")

                        itemblank = itemblank + "&nbsp;";
                    else
                        itemblank = itemblank + "&nbsp;&nbsp;&nbsp;";
                }
                else
                {
                    itemText = itemText + "├ ";
                    itemblank = itemblank + "│  ";
                }

                // Top-level items show their bare name. Deeper items get the prefix, HTML-decoded
                // so that "&nbsp;" becomes a non-breaking space.
                if (parentId == "0")
                    item.Text = items[i].Name;
                else
                    item.Text = Server.HtmlDecode(itemText) + items[i].Name;
                item.Value = items[i].Id;
                ddl.Items.Add(item);
                BindTree(list, itemblank, items[i].Id, ddl);
                n++;
            }
        }

        /// <summary>
        /// The steps must run in this order. Selecting the unit before InitSubsys, and the
        /// subsystem before InitParentTitle, means each list is built for the record's values. The
        /// parent is then selected later from a list that has already been built.
        /// </summary>
        public void Show(string id)
        {
            HspPermResxEntity webr = MenuFacadeProxy.GetWebFromSetById(id);
            ddlUnit.SelectedValue = webr.HosCode;
            InitSubsys();
            ddlSubsys.SelectedValue = webr.SubsysId;//保证两个下拉框相应的数据
            InitParentTitle();
            txtTitle.Text = webr.Name;
            txtMenuTitle.Text = webr.MenuTitle;

            if (webr.Width < 0)
            {
                isFullScreen.Checked = true;
                isnotFullScreen.Checked = false;
                // The leading minus sign is dropped, so -800 is shown as "800" with full screen
                // checked.
                txtWidth.Text = webr.Width.ToString().Substring(1, webr.Width.ToString().Length - 1);
            }
            else
            {
                
                txtWidth.Text = webr.Width.ToString();
            }
            txtHeight.Text = webr.Height.ToString();
            txtSrc.Text = webr.Code;
            //父窗口和是否是桌面
            txtSortNo.Text = webr.SortNO.ToString();

            // Each of the four parent/desktop combinations sets both radio pairs, and the script
            // shows the divs that the markup would otherwise keep hidden. A flag other than "是" or
            // "否" matches no branch and leaves the radios as they are.
            if (webr.Parent != "0" && webr.IsDesktop == "否")
            {
                isSubMenu.Checked = true;
                isnotSubMenu.Checked = false;
                isDesktop.Checked = false;
                isnotDesktop.Checked = true;
                ddlParentTitle.SelectedValue = webr.Parent;
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';");
            }
            if (webr.Parent == "0" && webr.IsDesktop == "是")
            {
                isSubMenu.Checked = false;
                isnotSubMenu.Checked = true;
                isDesktop.Checked = true;
                txtDesktopIoc.Text = webr.DesktopIcon;
                isnotDesktop.Checked = false;
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divDesktopIoc').style.display='block';");

            }
            if (webr.Parent != "0" && webr.IsDesktop == "是")
            {
                isSubMenu.Checked = true;
                isnotSubMenu.Checked = false;
                ddlParentTitle.SelectedValue = webr.Parent;
                isDesktop.Checked = true;
                isnotDesktop.Checked = false;
                txtDesktopIoc.Text = webr.DesktopIcon;
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('divParentTitle').style.display='block';document.getElementById('divDesktopIoc').style.display='block';");
            }
            if (webr.Parent == "0" && webr.IsDesktop == "否")
            {
                isSubMenu.Checked = false;
                isnotSubMenu.Checked = true;
                isDesktop.Checked = false;
                isnotDesktop.Checked = true;

            }
            // Only the yes case is set, so any other value keeps the tab radios in their markup
            // default.
            if (webr.IsTabControl == "是")
            {
                isTab.Checked = true;
                isnotTab.Checked = false;
            }
            
        
        }

        /// <summary>
        /// The parent list depends on the subsystem, so it is rebuilt.
        /// </summary>
        protected void ddlSubsys_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitParentTitle();
        }

        /// <summary>
        /// The subsystems depend on the unit and the parents depend on both, so they are rebuilt in
        /// that order.
        /// </summary>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitSubsys();
            InitParentTitle(); 
        }
    }
}
