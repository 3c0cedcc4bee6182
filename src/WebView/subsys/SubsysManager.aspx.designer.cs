namespace WebView.subsys
{
    public partial class SubsysManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.CheckBoxA chkCode;
        protected global::Prisavia.Common.UI.TextBoxA txbCode;
        protected global::Prisavia.Common.UI.CheckBoxA chkName;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.CheckBoxA chkState;
        protected global::Prisavia.Common.UI.DropDownListA ddlState;
        protected global::Prisavia.Common.UI.ButtonA btnView;
        protected global::Prisavia.Common.UI.SmartGridViewA sgvSubsys;
        protected global::System.Web.UI.WebControls.Button btnAdd;
    }
}
