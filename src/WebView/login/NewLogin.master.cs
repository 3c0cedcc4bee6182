/*
 * Master page for the login pages, with an empty Page_Load.
 */
using System;
using System.Web.UI;

namespace WebView.login
{
    public partial class NewLogin : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
