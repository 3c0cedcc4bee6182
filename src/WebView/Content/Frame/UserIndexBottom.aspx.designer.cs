namespace WebView.Content.Frame
{
    public partial class UserIndexBottom
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
