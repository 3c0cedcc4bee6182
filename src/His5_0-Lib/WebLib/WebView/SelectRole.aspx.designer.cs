namespace WebView
{
	public partial class SelectRole
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlLink css;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::Prisavia.Common.UI.DropDownListA ddlUnit;

		protected global::Prisavia.Common.UI.DropDownListA ddlRole;

		protected global::Prisavia.Common.UI.DropDownListA ddlDept;

		protected global::Prisavia.Common.UI.ListBoxA lsbName;

		protected global::Prisavia.Common.UI.ButtonA btnSelectAll;

		protected global::Prisavia.Common.UI.ButtonA btnSelect;

		protected global::Prisavia.Common.UI.ButtonA btnDelAll;

		protected global::Prisavia.Common.UI.ButtonA btnDel;

		protected global::Prisavia.Common.UI.ListBoxA lsbSName;

		protected global::System.Web.UI.WebControls.Button button;
	}
}
