/*
 * Sets up the dialog container on each load, and Button1's click opens another page through
 * PageHelp in an 800 by 600 dialog.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;

namespace WebView {
    public partial class WebForm3 : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            PageHelp.SetDialogDiv(this);
        }

        protected void Button1_Click(object sender, EventArgs e) {
            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.Error, "../../WebForm5.aspx", 800, 600, true);
        }
    }
}
