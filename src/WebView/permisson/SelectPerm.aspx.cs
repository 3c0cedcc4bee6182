/*
 * Lets an operator pick a unit, subsystem and role, shows that subsystem's permissions as a
 * checkbox tree, and saves the checked set for the role. Selection order drives everything: the
 * unit decides which subsystems and roles are listed, and the subsystem and unit decide which
 * permissions form the tree. The role's current permissions are then found in the tree and checked
 * together with all their ancestors. Changing the unit or subsystem rebuilds the tree. Changing
 * the role only re-marks checks. Saving sends one role–permission pair per checked node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Prisavia.Utilities;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;

namespace WebView.permisson
{
    public class SelectPerm : WebViewPageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;
        protected DropDownListA ddlUnit;
        protected DropDownListA ddlSubSystem;
        protected DropDownListA ddlRoleName;
        protected TreeViewA tvwPerm;
        protected ButtonA btnSave;

        /// <summary>
        /// Only on the first request; on postbacks the controls keep their state and the change
        /// handlers take over.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Unit must be bound first because the subsystem, role and tree steps all read
                // ddlUnit.SelectedValue.
                InitUnit();
                InitSubsys();
                InitRole();
                BindData();

                // This first load looks up the role's permissions by role id alone, while the
                // change handlers also filter by subsystem and unit.
                List<HspPermResxEntity> hspPermResxes = GeneralFacadeProxy.GetPermByRoleId(ddlRoleName.SelectedValue);
                if (hspPermResxes.Count > 0)
                {
                    for (int i = 0; i < hspPermResxes.Count; i++)
                    {
                        GetPerm(tvwPerm.Nodes, hspPermResxes[i].Id);
                    }
                }
            }
        }

        private void InitUnit()
        {
            ddlUnit.Items.Clear();
            ddlUnit.DataSource =this.EntityFacadeProxy.GetRelateHos(HosCode);
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }

        private void InitSubsys()
        {
            ddlSubSystem.Items.Clear();
            // The subsystem list comes from one of two sources depending on IsOpenSubsys for the
            // selected unit: every subsystem, or only those from GetSubInfo for that unit.
            if (this.IsOpenSubsys(ddlUnit.SelectedValue))
                ddlSubSystem.DataSource = GeneralFacadeProxy.GetAllSubSystem();
            else
                ddlSubSystem.DataSource = this.EntityFacadeProxy.GetSubInfo(ddlUnit.SelectedValue);
            ddlSubSystem.DataTextField = "SubsysName";
            ddlSubSystem.DataValueField = "Id";
            ddlSubSystem.DataBind();
        }

        public void BindData()
        {
            DataTable dataTable = GeneralFacadeProxy.GetPermBySubsysId(ddlSubSystem.SelectedValue, ddlUnit.SelectedValue);
            // "0" is the Parent value that marks top-level rows.
            BindTreeView(tvwPerm.Nodes, dataTable, "0");
        }

        public void InitRole()
        {
            ddlRoleName.Items.Clear();
            // Roles are listed for the selected unit, not the user's own HosCode.
            ddlRoleName.DataSource = this.PermissionFacadeProxy.GetAllRoles(this.PermissionType, ddlUnit.SelectedValue);
            ddlRoleName.DataTextField = "Name";
            ddlRoleName.DataValueField = "Id";
            ddlRoleName.DataBind();
        }

        /// <summary>
        /// Depth-first search for the node whose Value equals permId. A matching node is checked
        /// and its ancestors too; the children of a matching node are not searched further. For
        /// example, with tree 1 &gt; 3 &gt; 12 and permId "12", the search reaches 12, checks it,
        /// then checks 3 and 1.
        /// </summary>
        public void GetPerm(TreeNodeCollection fNodes, string permId)
        {
            foreach (TreeNode node in fNodes)
            {
                if (node.Value == permId)
                {
                    node.Checked = true;
                    if (node.Parent != null)
                        SetParentChecked(node.Parent);
                }
                else
                {
                    if (node.ChildNodes != null)
                    {
                        GetPerm(node.ChildNodes, permId);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain, checking each node until it passes the root, whose Parent is
        /// null.
        /// </summary>
        public void SetParentChecked(TreeNode node)
        {
            if (node != null)
            {
                node.Checked = true;
                SetParentChecked(node.Parent);
            }
        }

        /// <summary>
        /// Adds every row whose Parent equals parentId under fNodes, recursing with each row's Id
        /// as the next parent. For rows (Id 1, Parent 0) and (Id 2, Parent 1), the call with "0"
        /// adds node 1, and its recursive call puts node 2 beneath it. Rows whose parent chain
        /// never reaches the starting id are left out.
        /// </summary>
        public void BindTreeView(TreeNodeCollection fNodes, DataTable dataTable, string parentId)
        {
            var findElement = from item in dataTable.AsEnumerable()
                              where item.Field<string>("Parent") == parentId
                              select item;
            foreach (DataRow dataRow in findElement)
            {
                TreeNode node = new TreeNode();
                // Nodes are only for checking; clicking the text raises no selection.
                node.SelectAction = TreeNodeSelectAction.None;
                node.Text = dataRow["Name"].ToString();
                node.Value = dataRow["Id"].ToString();
                // Children are filled before the node is attached, so each subtree is complete
                // when it is added.
                BindTreeView(node.ChildNodes, dataTable, node.Value);
                fNodes.Add(node);
            }
        }

        protected void button_Click(object sender, EventArgs e)
        {
            // Saving needs all three selections; if any is empty, the click does nothing and shows
            // no message.
            if (string.IsNullOrEmpty(ddlUnit.SelectedValue) || string.IsNullOrEmpty(ddlSubSystem.SelectedValue)
                || string.IsNullOrEmpty(ddlRoleName.SelectedValue))
                return;

            List<RolePermEntity> rolePermEntities = new List<RolePermEntity>();

            // Ancestors checked by SetParentChecked are counted as well, so parent permissions are
            // saved alongside their children.
            for (int i = 0; i < tvwPerm.CheckedNodes.Count; i++)
            {
                RolePermEntity rolePermEntity = new RolePermEntity();
                rolePermEntity.RoleId = ddlRoleName.SelectedValue;
                rolePermEntity.PermResxId = tvwPerm.CheckedNodes[i].Value;
                rolePermEntities.Add(rolePermEntity);
            }

            try
            {
                // The role, subsystem and unit are sent with the list, so the update applies to
                // that scope.
                this.EntityFacadeProxy.UpdateListRolePerm(ddlRoleName.SelectedValue, ddlSubSystem.SelectedValue, ddlUnit.SelectedValue, rolePermEntities);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.BODY ,  "保存成功！");
            }
            catch (Exception err)
            {
                // Errors are not rethrown; the exception message is shown on the page after a
                // fixed prefix.
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.BODY, "出现错误:" + err.Message);
            }
        }

        protected void ddlSubSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first is needed because BindTreeView only appends; without it, the old
            // subsystem's nodes would remain.
            tvwPerm.Nodes.Clear();
            DataTable dataTable = GeneralFacadeProxy.GetPermBySubsysId(ddlSubSystem.SelectedValue, ddlUnit.SelectedValue);
            BindTreeView(tvwPerm.Nodes, dataTable, "0");
            tvwPerm.ExpandAll();
            List<HspPermResxEntity> hspPermResxes = GeneralFacadeProxy.GetPermByRoleIdAndSysId(ddlRoleName.SelectedValue, ddlSubSystem.SelectedValue, ddlUnit.SelectedValue);
            if (hspPermResxes.Count > 0)
            {
                for (int i = 0; i < hspPermResxes.Count; i++)
                {
                    GetPerm(tvwPerm.Nodes, hspPermResxes[i].Id);
                }
            }
        }

        protected void ddlRoleName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Counting down keeps each index valid even if clearing Checked shrinks CheckedNodes.
            for (int i = tvwPerm.CheckedNodes.Count - 1; i >= 0; i--)
            {
                tvwPerm.CheckedNodes[i].Checked = false;
            }

            // The tree itself is kept; only the checks are reapplied for the newly selected role
            // within the current subsystem and unit.
            List<HspPermResxEntity> hspPermResxes = GeneralFacadeProxy.GetPermByRoleIdAndSysId(ddlRoleName.SelectedValue, ddlSubSystem.SelectedValue, ddlUnit.SelectedValue);
            if (hspPermResxes.Count > 0)
            {
                for (int i = 0; i < hspPermResxes.Count; i++)
                {
                    GetPerm(tvwPerm.Nodes, hspPermResxes[i].Id);
                }
            }

        }

        /// <summary>
        /// Subsystems and roles are rebound for the new unit before the tree is rebuilt, because
        /// the subsystem handler reads both new selections.
        /// </summary>
        protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitSubsys();
            InitRole();
            ddlSubSystem_SelectedIndexChanged(sender, e);
        }
    }
}
