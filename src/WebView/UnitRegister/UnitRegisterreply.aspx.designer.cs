namespace WebView
{
    public partial class UnitRegisterreply
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.DropDownListA ddlServerUrl;
        protected global::Prisavia.Common.UI.LabelA LabelA1;
        protected global::Prisavia.Common.UI.TextBoxA txtPort;
        protected global::Prisavia.Common.UI.LabelA LabelA2;
        protected global::Prisavia.Common.UI.TextBoxA txtSendEmail;
        protected global::Prisavia.Common.UI.LabelA LabelA3;
        protected global::Prisavia.Common.UI.TextBoxA txtPwd;
        protected global::Prisavia.Common.UI.LabelA LabelA4;
        protected global::Prisavia.Common.UI.TextBoxA txtSendName;
        protected global::Prisavia.Common.UI.TextBoxA txtRecevieEmail;
        protected global::Prisavia.Common.UI.LabelA LabelA5;
        protected global::Prisavia.Common.UI.TextBoxA txtEmailTitle;
        protected global::Prisavia.Common.UI.LabelA LabelA6;
        protected global::Prisavia.Common.UI.TextBoxA txtCopyTo;
        protected global::Prisavia.Common.UI.TextBoxA txtContent;
        protected global::Prisavia.Common.UI.LabelA LabelA7;
    }
}
