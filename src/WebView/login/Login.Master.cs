/*
 * Master page for the login pages. On first load it shows the ReleaseVersion app setting in
 * lblversion, and leaves the label unchanged when that setting is missing or empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace WebView.login {
    public partial class Login : System.Web.UI.MasterPage {
        protected void Page_Load(object sender, EventArgs e) {
            if (!this.IsPostBack) {
                string version = ConfigurationManager.AppSettings["ReleaseVersion"];
                if (!string.IsNullOrEmpty(version)) {
                    lblversion.Text = "    版本：" + version;
                }
            }
        }
    }
}
