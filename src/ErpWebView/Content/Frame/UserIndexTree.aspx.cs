/*
 * Builds a nested menu markup string for the current role, subsystem and hospital code. LoadTree
 * links the flat menu list into a CustTreeNode tree, renders every node, then writes each node's
 * prefix, its children and its suffix. The passes must run in that order, since writing reads what
 * rendering produced.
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
using System.Text;

namespace ErpWebView.Content.Frame
{
    public class UserIndexTree : PageBase
    {
        public UserIndexTree()
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected string LoadTree()
        {
            // If any key is missing, the result is an empty string and no remote call is made.
            if (string.IsNullOrEmpty(RoleId) || string.IsNullOrEmpty(SubsystemId) || string.IsNullOrEmpty(HosCode))
                return "";

            var menus = this.BaseProxy.Execute(_ => new GeneralFacade().GetWebFromSet(RoleId, SubsystemId, HosCode));
            // The root's Id "0" matches menus whose Parent is "0". Its Level of -1 puts those
            // top-level menus at level 0, their children at 1, and so on.
            var root = new CustTreeNode { Id = "0", Level = -1 };

            RecursiveSetResx(root, menus);
            RecursiveRender(root);

            var builder = new StringBuilder();
            RecursiveWrite(root, builder);
            return builder.ToString();
        }

        /// <summary>
        /// Scans the whole list for the children of each node, so child order follows list order. A
        /// menu whose Parent matches no node already in the tree never enters it.
        /// </summary>
        private void RecursiveSetResx(CustTreeNode curNode, List<HspPermResxEntity> menus)
        {
            foreach (var menu in menus)
            {
                if (menu.Parent == curNode.Id)
                {
                    var childNode = new CustTreeNode(curNode)
                    {
                        Id = menu.Id,
                        Name = menu.Name,
                        ClassName = menu.DesktopIcon,
                        Href = menu.Code,
                        Level = curNode.Level + 1
                    };
                    curNode.Children.Add(childNode);

                    RecursiveSetResx(childNode, menus);
                }
            }
        }

        private void RecursiveRender(CustTreeNode curNode)
        {
            curNode.Render();
            foreach (var node in curNode.Children)
            {
                RecursiveRender(node);
            }
        }

        private void RecursiveWrite(CustTreeNode curNode, StringBuilder builder)
        {
            // Writing the prefix before the children and the suffix after them nests each child's
            // output inside its parent's; the root's own prefix and suffix are written too.
            builder.Append(curNode.RenderPrefix);
            foreach (var node in curNode.Children)
            {
                RecursiveWrite(node, builder);
            }
            builder.Append(curNode.RenderSuffix);
        }
    }
}
