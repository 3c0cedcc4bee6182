namespace WebView
{
    public partial class WebForm5
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.LabelA LabelA1;
    }
}
