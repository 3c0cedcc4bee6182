namespace WebView
{
    public partial class StaffRole
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.CheckBoxA chkRole;
        protected global::Prisavia.Common.UI.DropDownListA ddlRole;
        protected global::Prisavia.Common.UI.CheckBoxA chkStaff;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.ButtonA btnView;
        protected global::Prisavia.Common.UI.ButtonA btnEdit;
        protected global::Prisavia.Common.UI.SmartGridViewA SmartGridViewA1;
    }
}
