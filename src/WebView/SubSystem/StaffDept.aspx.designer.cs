namespace WebView
{
    public partial class StaffDept
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.CheckBoxA chkDept;
        protected global::Prisavia.Common.UI.DropDownListA ddlDept;
        protected global::Prisavia.Common.UI.CheckBoxA chkName;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.ButtonA btnView;
        protected global::Prisavia.Common.UI.ButtonA btnEdit;
        protected global::Prisavia.Common.UI.SmartGridViewA SmartGridViewA1;
    }
}
