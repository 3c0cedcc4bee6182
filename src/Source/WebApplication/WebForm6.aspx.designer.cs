namespace WebView
{
    public partial class WebForm6
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm from1;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
