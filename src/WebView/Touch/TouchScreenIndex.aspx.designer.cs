namespace WebView.touch
{
    public partial class TouchScreenIndex
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA1;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA2;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA3;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA4;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA5;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA6;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA7;
        protected global::Prisavia.Common.UI.LinkButtonA LinkButtonA8;
    }
}
