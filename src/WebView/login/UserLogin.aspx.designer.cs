namespace WebView.login
{
    public partial class UserLogin
    {
        protected global::System.Web.UI.WebControls.TextBox UserCode;
        protected global::Prisavia.Common.UI.ImageButtonA imgKey1;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.TextBox PassWord;
        protected global::Prisavia.Common.UI.ImageButtonA imgKey2;
        protected global::System.Web.UI.WebControls.TextBox txtValidateCode;
        protected global::Prisavia.Common.UI.ImageButtonA imgKey3;
        protected global::System.Web.UI.WebControls.Button btnEnter;
        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}
