namespace WebView
{
    public partial class Staff
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.TextBoxA txbOCode;
        protected global::Prisavia.Common.UI.DropDownListA ddlUnit;
        protected global::Prisavia.Common.UI.ButtonA btnReset;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.TextBoxA txbCode;
        protected global::Prisavia.Common.UI.TextBoxA txbPsw;
        protected global::Prisavia.Common.UI.DropDownListA ddlSex;
        protected global::Prisavia.Common.UI.TextBoxA txbEmpTitle;
        protected global::Prisavia.Common.UI.TextBoxA txbEmpPosit;
        protected global::Prisavia.Common.UI.CustomCalendarA ccalInDate;
        protected global::Prisavia.Common.UI.CustomCalendarA ccalOutDate;
        protected global::Prisavia.Common.UI.TextBoxA txbProfType;
        protected global::Prisavia.Common.UI.TextBoxA txbOrderNum;
        protected global::Prisavia.Common.UI.TextBoxA txbPYCode;
        protected global::Prisavia.Common.UI.TextBoxA txbWBCode;
        protected global::Prisavia.Common.UI.TextBoxA txbCusCode;
        protected global::Prisavia.Common.UI.TextBoxA txbCusCode2;
        protected global::Prisavia.Common.UI.TextBoxA txbStdCode;
        protected global::Prisavia.Common.UI.DropDownListA ddlState;
        protected global::Prisavia.Common.UI.DropDownListA ddlIsHosAdmin;
        protected global::Prisavia.Common.UI.MultiUpFileA Pic;
        protected global::Prisavia.Common.UI.ButtonA btnUpFile;
        protected global::Prisavia.Common.UI.LabelA lblPicPath;
        protected global::Prisavia.Common.UI.FCKeditor fckIntro;
        protected global::Prisavia.Common.UI.TextBoxA txbPicPath;
        protected global::Prisavia.Common.UI.ButtonA button;
    }
}
