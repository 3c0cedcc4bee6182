/*
 * When the request has no type parameter, clears the base page session through PageBase and
 * redirects to a login page chosen by the IsErp app setting, passing on the id query value when
 * present. With a type parameter the page simply renders. Button1 shows the trimmed TextBox1 text
 * after Bianma64.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;
using System.Configuration;


namespace WebView
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["type"] != null)
            {
            }
            else
            {
                PageBase page = new PageBase();
                page.ClearBasePageSession();
                // Exact string comparison, so "True" or a missing setting takes the non-ERP
                // branch.
                if (ConfigurationManager.AppSettings["IsErp"] == "true")
                {
                    if (Request["id"] != null)
                    {
                        Response.Redirect("Content/Frame/NewAdminLogin.aspx?id=" + Request["id"]);
                    }
                    else
                    {
                        // Without an id, the ERP branch still passes a fixed literal, the same one
                        // AdminLogin treats as enabling its unit dropdown.
                        Response.Redirect("Content/Frame/NewAdminLogin.aspx?id=prisavia1234");
                    }
                }
                else
                {
                    if (Request["id"] != null)
                    {
                        // The incoming id is appended as received, without re-encoding.
                        Response.Redirect("login/AdminLogin.aspx?id=" + Request["id"]);
                    }
                    else
                    {
                        Response.Redirect("login/AdminLogin.aspx");
                    }
                }
            }
             
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Label1.Text = TextBox1.Text.Trim().Bianma64();   
        }
    }
}
