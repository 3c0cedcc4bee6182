/*
 * Runs PageHelp.SetDialogDiv on every load of this page, postbacks included, and does nothing
 * else.
 */
using Prisavia.Common.UI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace WebView
{
    public partial class WebForm7 : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetDialogDiv(this);
        }
    }
}
