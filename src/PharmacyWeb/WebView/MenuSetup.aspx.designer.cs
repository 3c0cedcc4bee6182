namespace WebView
{
    public partial class MenuSetup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlLink css;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainMenu;

        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;

        protected global::Prisavia.Common.UI.DropDownListA ddlSubsys;

        protected global::Prisavia.Common.UI.TextBoxA txtTitle;

        protected global::Prisavia.Common.UI.TextBoxA txtMenuTitle;

        protected global::Prisavia.Common.UI.TextBoxA txtWidth;

        protected global::Prisavia.Common.UI.TextBoxA txtHeight;

        protected global::Prisavia.Common.UI.RadioButtonA isFullScreen;

        protected global::Prisavia.Common.UI.RadioButtonA isnotFullScreen;

        protected global::Prisavia.Common.UI.TextBoxA txtSrc;

        protected global::Prisavia.Common.UI.LabelA LabelA1;

        protected global::Prisavia.Common.UI.RadioButtonA isSubMenu;

        protected global::Prisavia.Common.UI.RadioButtonA isnotSubMenu;

        protected global::Prisavia.Common.UI.DropDownListA ddlParentTitle;

        protected global::Prisavia.Common.UI.RadioButtonA isTab;

        protected global::Prisavia.Common.UI.RadioButtonA isnotTab;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl show;

        protected global::Prisavia.Common.UI.RadioButtonA isDesktop;

        protected global::Prisavia.Common.UI.RadioButtonA isnotDesktop;

        protected global::Prisavia.Common.UI.TextBoxA txtDesktopIoc;

        protected global::Prisavia.Common.UI.TextBoxA txtSortNo;

        protected global::Prisavia.Common.UI.ButtonA ButtonA1;

        protected global::Prisavia.Common.UI.ButtonA btnExit;
    }
}
