namespace WebView.role
{
    public partial class Role
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.TextBoxA txbCode;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.ButtonA btnView;
        protected global::Prisavia.Common.UI.SmartGridViewA SmartGridViewA1;
        protected global::System.Web.UI.WebControls.Button Button;
    }
}
