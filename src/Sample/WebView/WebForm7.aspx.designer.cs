namespace WebView
{
    public partial class WebForm7
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
