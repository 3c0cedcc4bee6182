/*
 * Builds the navigation HTML into a label: an optional strip of desktop shortcuts, then a nested
 * list of items whose links open in the frame named main. Items form a tree through ParentId,
 * where a null or "0" ParentId marks a top-level item, and every name and url is HTML-encoded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Prisavia.Utilities;

namespace Prisavia.Common.UI
{
    /// <summary>Writes a menu as HTML: the desktop icons, then the tree of items; each item opens its page.</summary>
    public static class MenuManager
    {
        public static void CreateMenu(List<WebFromSetEntity> list, Page page, LabelA label, int desktopCount, string defaultUrl)
        {
            var html = new StringBuilder();
            // Shortcuts are items flagged with the fixed IsDesktop value that also have a
            // non-empty Src, taking the first desktopCount in list order; zero or less gives none
            // and no strip.
            var desktop = list.Where(m => m.IsDesktop == "是" && !string.IsNullOrEmpty(m.Src)).Take(desktopCount).ToList();
            if (desktop.Count > 0)
            {
                html.Append("<div class=\"desktop\">");
                foreach (var item in desktop)
                    html.Append("<a class=\"desktop-icon\" href=\"" + Url(page, item.Src, defaultUrl) + "\" target=\"main\"><span class=\""
                        + HttpUtility.HtmlAttributeEncode(item.DesktopIcon) + "\"></span>" + HttpUtility.HtmlEncode(item.Name) + "</a>");
                html.Append("</div>");
            }
            Append(list, "0", page, defaultUrl, html);
            label.Text = html.ToString();
        }

        private static string Url(Page page, string src, string defaultUrl)
        {
            // Leading ~ and / are stripped and ~/ is put back, so 'Sys/A.aspx', '/Sys/A.aspx' and
            // '~/Sys/A.aspx' all resolve under the application root; an empty Src falls back to
            // defaultUrl.
            return HttpUtility.HtmlAttributeEncode(page.ResolveUrl("~/" + (string.IsNullOrEmpty(src) ? defaultUrl : src.TrimStart('~', '/'))));
        }

        private static void Append(List<WebFromSetEntity> list, string parentId, Page page, string defaultUrl, StringBuilder html)
        {
            var children = list.Where(m => (m.ParentId ?? "0") == parentId).OrderBy(m => m.SortNO).ToList();
            if (children.Count == 0)
                return;
            html.Append("<ul class=\"menu\">");
            foreach (var item in children)
            {
                // An item that has children renders as a plain label, not a link, even when it has
                // a Src.
                bool folder = list.Any(m => m.ParentId == item.Id);
                html.Append("<li>");
                if (folder)
                    html.Append("<span class=\"folder\">" + HttpUtility.HtmlEncode(item.Name) + "</span>");
                else
                    html.Append("<a href=\"" + Url(page, item.Src, defaultUrl) + "\" target=\"main\">" + HttpUtility.HtmlEncode(item.Name) + "</a>");
                Append(list, item.Id, page, defaultUrl, html);
                html.Append("</li>");
            }
            html.Append("</ul>");
        }
    }
}
