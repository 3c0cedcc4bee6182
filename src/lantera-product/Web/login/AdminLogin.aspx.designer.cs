namespace WebView.login
{
    public partial class AdminLogin
    {
        protected global::Prisavia.Common.UI.CheckBoxA CheckBoxA1;
        protected global::Prisavia.Common.UI.CheckBoxA CheckBoxA2;
        protected global::Prisavia.Common.UI.DropDownListA ddlHos;
        protected global::System.Web.UI.WebControls.TextBox UserCode;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.TextBox PassWord;
        protected global::Prisavia.Common.UI.DropDownListA ddlDept;
        protected global::Prisavia.Common.UI.DropDownListA ddlRole;
        protected global::System.Web.UI.WebControls.Button btnEnter;
        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}
