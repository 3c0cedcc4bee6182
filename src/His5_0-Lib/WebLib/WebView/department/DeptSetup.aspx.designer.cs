namespace WebView.department
{
	public partial class DeptSetup
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlLink css;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainDept;

		protected global::Prisavia.Common.UI.DropDownListA ddlUnit;

		protected global::Prisavia.Common.UI.TextBoxA txbName;

		protected global::Prisavia.Common.UI.LabelA LabelA2;

		protected global::Prisavia.Common.UI.TextBoxA txbCode;

		protected global::Prisavia.Common.UI.LabelA LabelA1;

		protected global::Prisavia.Common.UI.TextBoxA txbSName;

		protected global::Prisavia.Common.UI.TextBoxA txbPosition;

		protected global::Prisavia.Common.UI.RadioButtonA isSubDept;

		protected global::Prisavia.Common.UI.RadioButtonA isnotSubDept;

		protected global::Prisavia.Common.UI.DropDownListA ddlParentTitle;

		protected global::Prisavia.Common.UI.DropDownListA ddlDeptType;

		protected global::Prisavia.Common.UI.TextBoxA txbEName;

		protected global::Prisavia.Common.UI.TextBoxA txbSortNo;

		protected global::Prisavia.Common.UI.TextBoxA txbPYCode;

		protected global::Prisavia.Common.UI.TextBoxA txbWBCode;

		protected global::Prisavia.Common.UI.TextBoxA txbCusCode;

		protected global::Prisavia.Common.UI.TextBoxA txbCusCode2;

		protected global::Prisavia.Common.UI.TextBoxA txbStdCode;

		protected global::Prisavia.Common.UI.DropDownListA ddlState;

		protected global::Prisavia.Common.UI.FCKeditor fckIntro;

		protected global::Prisavia.Common.UI.ButtonA btnSave;
	}
}
