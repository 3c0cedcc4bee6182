/*
 * Code-behind for a page whose load handler is empty, so only its markup is rendered.
 */
using Prisavia.Common.UI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Prisavia.Utilities;

namespace WebView
{
    public partial class ShowUnsupport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
