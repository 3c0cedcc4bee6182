namespace WebView
{
    public partial class SysConfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA btnSave;
        protected global::Prisavia.Common.UI.PanelA pnlreg;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsOpen;
        protected global::Prisavia.Common.UI.LabelA lblWaitSelect;
        protected global::Prisavia.Common.UI.ListBoxA lsbHos;
        protected global::Prisavia.Common.UI.ButtonA btnAdd;
        protected global::Prisavia.Common.UI.ButtonA btnAddAll;
        protected global::Prisavia.Common.UI.ButtonA btnDel;
        protected global::Prisavia.Common.UI.ButtonA btnDelAll;
        protected global::Prisavia.Common.UI.LabelA lblSelected;
        protected global::Prisavia.Common.UI.ListBoxA lsbSHos;
    }
}
