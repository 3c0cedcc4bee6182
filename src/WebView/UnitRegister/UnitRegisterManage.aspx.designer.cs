namespace WebView
{
    public partial class UnitRegisterManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink css;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Prisavia.Common.UI.ButtonA ButtonA1;
        protected global::Prisavia.Common.UI.ButtonA btnRefresh;
        protected global::Prisavia.Common.UI.CheckBoxA chkRegTime;
        protected global::Prisavia.Common.UI.CustomCalendarA cclStartTime;
        protected global::Prisavia.Common.UI.CustomCalendarA cclEndTime;
        protected global::Prisavia.Common.UI.CheckBoxA chkUnitName;
        protected global::Prisavia.Common.UI.TextBoxA txbUnitName;
        protected global::Prisavia.Common.UI.CheckBoxA chkReply;
        protected global::Prisavia.Common.UI.DropDownListA ddlReplyState;
        protected global::Prisavia.Common.UI.CheckBoxA chkName;
        protected global::Prisavia.Common.UI.TextBoxA txbName;
        protected global::Prisavia.Common.UI.SmartGridViewA sgvUnits;
    }
}
