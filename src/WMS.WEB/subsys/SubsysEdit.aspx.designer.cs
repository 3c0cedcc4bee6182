namespace WebView.subsys
{
	public partial class SubsysEdit
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlLink css;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainDept;

		protected global::Prisavia.Common.UI.TextBoxA txbCode;

		protected global::Prisavia.Common.UI.LabelA lblCode;

		protected global::Prisavia.Common.UI.TextBoxA txbName;

		protected global::Prisavia.Common.UI.TextBoxA txbPort;

		protected global::Prisavia.Common.UI.TextBoxA txbPath;

		protected global::Prisavia.Common.UI.TextBoxA txbDetail;

		protected global::Prisavia.Common.UI.DropDownListA ddlInstall;

		protected global::Prisavia.Common.UI.DropDownListA ddlState;

		protected global::Prisavia.Common.UI.ButtonA btnSave;

		protected global::Prisavia.Common.UI.ButtonA btnExit;
	}
}
