/*
 * Signs the user out by clearing the base page session through a new PageBase, then redirects to
 * the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;


namespace ErpWebView.Content.Frame
{
    public class Logout : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var page = new PageBase();

            page.ClearBasePageSession();

            Response.Redirect("/");
        }
    }
}
