/*
 * Models one node of a three-level menu tree and turns it into HTML list items. A caller sets the
 * node's fields, links nodes through the parent constructor and Children, then calls Render.
 * Render writes the markup into RenderPrefix and RenderSuffix rather than returning it. Level-0
 * nodes and level-1 nodes with children open a hidden ul that the suffix closes, so child markup
 * goes between the two strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ErpWebView.Content.Frame
{
    /// <summary>
    /// 菜单树节点
    /// </summary>
    public class CustTreeNode
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Icon CSS class, used only at level 0; an empty value or one containing '/' falls back to
        /// icon-rsgl.
        /// </summary>
        public string ClassName { get; set; }
        /// <summary>
        /// 超链接
        /// </summary>
        public string Href { get; set; }
        /// <summary>
        /// 层级，从0开始
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 渲染的前缀
        /// </summary>
        public string RenderPrefix { get; private set; }
        /// <summary>
        /// 渲染的后缀
        /// </summary>
        public string RenderSuffix { get; private set; }
        /// <summary>
        /// 上级结点
        /// </summary>
        public CustTreeNode Parent { get; private set; }
        /// <summary>
        /// 子结点集
        /// </summary>
        public List<CustTreeNode> Children { get { return _children; } }

        /// <summary>
        /// Created with the node, so Children is never null; the parent constructor does not add
        /// the new node to parentNode.Children.
        /// </summary>
        List<CustTreeNode> _children = new List<CustTreeNode>();

        public CustTreeNode()
        { 
        
        }
        /// <param name="parentNode">父节点</param>
        public CustTreeNode(CustTreeNode parentNode)
        {
            this.Parent = parentNode;
        }

        /// <summary>
        /// 渲染
        /// </summary>
        public string Render()
        {
            // Href is changed in place: 'sys/user.aspx' becomes '/sys/user.aspx', and a second
            // Render leaves it as is.
            if (!string.IsNullOrEmpty(this.Href))//如果连接不为空
            {
                if (this.Href.Substring(0, 1) != "/")//如果不是 以"/"开头
                {
                    this.Href = "/" + this.Href;//就添加上"/"
                }
            }
            // Name, Href and the icon class are HTML-encoded; Id is inserted as given.
            var name = HttpUtility.HtmlEncode(Name);
            var href = HttpUtility.HtmlAttributeEncode(Href);
            // Other levels set nothing, so both properties keep earlier values, which are null on
            // a fresh node.
            switch (this.Level)
            {
                case 0:
                    // Id '5' gives link id 'a5', which is passed to the script function c, and
                    // submenu ul id 'a5d'.
                    var elementId= "a" + this.Id;
                    var iconClass = string.IsNullOrEmpty(this.ClassName) || this.ClassName.Contains("/")?"icon-rsgl":this.ClassName;//样式为空或含有/时 使用样式"icon-rsgl"
                    RenderPrefix = "<li class=\"L1\"><a href=\"javascript:c(" + elementId + ");\" id=\"" + elementId + "\"><span class=\"" + HttpUtility.HtmlAttributeEncode(iconClass) + "\">" + name + "</span></a></li>" + Environment.NewLine + ("   <ul id=\"" + elementId + "d\" style=\"display: none;\" class=\"U1\">" + Environment.NewLine);//添加本层 一行信息
                    RenderSuffix = "    </ul>" + Environment.NewLine;
                    break;
                case 1://目的就是为了 添加本层信息
                    if (this.Parent!=null)//当父节点不为null时候  
                    {
                        // Parent Id '5' and Id '12' give 'a512'; a level-1 node with a null Parent
                        // renders nothing.
                        var childElementId = "a" + this.Parent.Id + Id;
                        // With children, the item opens a hidden ul; without them, it links to
                        // Href in the frame Mframe and has no suffix.
                        if (Children.Count > 0)//如果本层存在下级数据
                        {
                            RenderPrefix = "    <li class=\"L21\"><a href=\"javascript:c(" + childElementId + ");\" id=\"" + childElementId + "\"><span>" + name + "</span></a></li>" + Environment.NewLine + ("       <ul id=\"" + childElementId + "d\" style=\"display: none;\">" + Environment.NewLine);
                            RenderSuffix = "        </ul>" + Environment.NewLine;
                        }
                        else//没有下级数据
                        {
                            RenderPrefix = "    <li class=\"L22\"><a href=\"" + href + "\" id=\"" + childElementId + "\" target=\"Mframe\"><span>" + name + "</span></a></li>" + Environment.NewLine;
                        }
                    }
                    break;
                case 2:
                    RenderPrefix = "            <li class=\"L3\"><a href=\"" + href + "\" target=\"Mframe\"><span>" + name + "</span></a></li>" + Environment.NewLine;
                                     
                    break;
            }
            // The return value is always empty; callers read RenderPrefix and RenderSuffix.
            return "";
        }
    }
}
