/*
 * Base page that, on load, marks the response as not cacheable, so derived pages are fetched fresh
 * each time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Prisavia.Common.UI;
using Prisavia.Common.Surface;



namespace WebView
{
    public class WebFormActiveXBase:System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
        }
    } 
}
