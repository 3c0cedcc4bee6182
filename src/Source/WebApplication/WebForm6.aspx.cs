/*
 * Calls PageHelp.SetDialogDiv on every load, and Button1 opens WebForm5.aspx in a 750 by 500
 * dialog.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;
namespace WebView
{
    /// <summary>
    /// 弹出对话框测试
    /// </summary>
    public partial class WebForm6 : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before control click handlers, including on postbacks, so this call
            // always precedes ShowDialogDiv.
            PageHelp.SetDialogDiv(this);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.None, "WebForm5.aspx", 750, 500, true);
        }
    }
}
