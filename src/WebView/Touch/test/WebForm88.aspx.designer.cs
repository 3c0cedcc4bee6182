namespace WebView.touch.test
{
    public partial class WebForm88
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
