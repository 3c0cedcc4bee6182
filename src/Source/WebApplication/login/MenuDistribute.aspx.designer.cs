namespace WebView.login
{
    public partial class MenuDistribute
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA btnSave;
        protected global::Prisavia.Common.UI.ButtonA btnUpdate;
        protected global::Prisavia.Common.UI.PanelA PanelA1;
        protected global::Prisavia.Common.UI.TextBoxA txbUrl;
        protected global::Prisavia.Common.UI.TextBoxA txbVoice;
        protected global::Prisavia.Common.UI.DropDownListA ddlDept;
        protected global::Prisavia.Common.UI.LabelA lblWaitSelect;
        protected global::Prisavia.Common.UI.ListBoxA lsbStaff;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.ButtonA btnAddAll;
        protected global::Prisavia.Common.UI.ButtonA btnDel;
        protected global::Prisavia.Common.UI.ButtonA btnDelAll;
        protected global::Prisavia.Common.UI.LabelA lblSelected;
        protected global::Prisavia.Common.UI.ListBoxA lsbSelect;
    }
}
