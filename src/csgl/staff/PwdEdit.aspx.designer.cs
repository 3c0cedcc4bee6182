namespace WebView.staff
{
	public partial class PwdEdit
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlLink css;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::Prisavia.Common.UI.DropDownListA ddlName;

		protected global::Prisavia.Common.UI.LabelA lblCode;

		protected global::Prisavia.Common.UI.TextBoxA txbOPsw;

		protected global::Prisavia.Common.UI.TextBoxA txbPsw;

		protected global::Prisavia.Common.UI.TextBoxA txbCPsw;

		protected global::Prisavia.Common.UI.ButtonA btnSave;
	}
}
