namespace WebView.Content.Frame
{
    public partial class NewLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlHosCode;

        protected global::System.Web.UI.WebControls.TextBox txtUserCode;

        protected global::System.Web.UI.WebControls.TextBox txtPasswd;

        protected global::System.Web.UI.WebControls.DropDownList ddlDept;

        protected global::System.Web.UI.WebControls.DropDownList ddlRole;

        protected global::System.Web.UI.WebControls.DropDownList ddlSystem;

        protected global::System.Web.UI.WebControls.Button btnLogin;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
