namespace WebView.role
{
    public partial class RoleSetup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainDept;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.TextBoxA txbCode;
        protected global::Prisavia.Common.UI.TextBoxA txbRemark;
        protected global::Prisavia.Common.UI.ButtonA btnSave;
    }
}
