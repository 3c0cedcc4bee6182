namespace WebView.login
{
    public partial class testtree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TreeView TreeView1;
        protected global::System.Web.UI.WebControls.TextBox ParentMenu;
        protected global::System.Web.UI.WebControls.CheckBox chk1;
    }
}
