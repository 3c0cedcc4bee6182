/*
 * Builds two HTML fragments for the top frame: a link bar of shortcut tools for the current
 * hospital and staff member, and the image shown at the top right for the current subsystem.
 */
using System;
using System.Collections.Generic;
using Prisavia.Utilities;
using Prisavia.Common.Domain;
using System.Linq.Expressions;
using Prisavia.Common.UI;

namespace ErpWebView.Content.Frame
{
    public partial class UserIndexTop : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 构造快速工具栏
        /// </summary>
        /// <returns></returns>
        protected string GetShortcutTool()
        {
            string toolHtml = "";
            List<ShortcutToolEntity> tools = this.CallRemote(_ => new GeneralFacade().GetShortcutsWithDefault(HosCode, StaffId));
            // Each tool becomes an anchor that opens in the frame named Mframe, one per line; with
            // no tools the result is an empty string.
            foreach (ShortcutToolEntity tool in tools)
            {
                toolHtml += "<a href=\""+tool.Href+"\" class=\"easyui-linkbutton\" plain=\"true\" iconcls=\""+tool.Iconcls+"\" target=\"Mframe\">"+tool.Name+"</a>"+Environment.NewLine;
            }
            return toolHtml;
        }

        /// <summary>
        /// 获取系统头部右上角子系统图片
        /// </summary>
        /// <returns></returns>
        protected string GetSubsystemImage()
        {
            string html = "<img src=\"UserIndexTop_files/main_title.gif\" border=\"0\" />";

            string subsysId = this.SubsystemId;
            // The default title image stays unless a subsystem Id is set and its lookup returns a
            // record, in which case that record's RelativeFloder is used as the image source.
            if (!String.IsNullOrEmpty(subsysId))
            {
                SubsystemEntity subsys = this.CallRemote(_ => new GeneralFacade().GetSubsysById(subsysId));
                if(subsys != null)
                    html = "<img src=\"" + subsys.RelativeFloder + "\" border=\"0\" />";
            }

            return html;
        }
    }
}
