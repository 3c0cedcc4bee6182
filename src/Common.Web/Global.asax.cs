/*
 * Hooks the ASP.NET application and session lifecycle events. Application_BeginRequest sets, on
 * every request, a custom control adapter for HtmlForm. Session_Start only reads the new session's
 * ID, and the remaining handlers are empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Prisavia.Common.UI;
using System.Web.UI;

namespace WebView
{
	public class Global : System.Web.HttpApplication
	{
		protected void Application_Start(Object sender, EventArgs e)
		{
		}
        
        protected void Session_Start(Object sender, EventArgs e)
        {
            string id = Session.SessionID;
        }

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			// This is set per request on Request.Browser, which is the browser object that control
			// rendering looks up. From here on, every HtmlForm on the page is rendered through
			// CustomFormRewriterControlAdapter instead of the default form output.
			Request.Browser.Adapters[typeof(System.Web.UI.HtmlControls.HtmlForm)] = typeof(Prisavia.Hsp.SpecialHealthService.UI.CustomFormRewriterControlAdapter);

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
	}
}
