/*
 * Login page code-behind. On every load it calls PageHelp.SetKeyboard. On the first load it
 * attaches on-screen keyboard scripts to three image buttons for the user code, password and
 * validation code boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;



using System.Web.UI.HtmlControls;
using Prisavia.Common.UI;

using System.Web.UI.WebControls.WebParts;
using Prisavia.Utilities;

namespace WebView.login
{
    public partial class UserLogin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PageHelp.SetKeyboard(this);
            if (!IsPostBack)
            {
                // Each image button gets a client OnClick script that opens the keyboard for its
                // matching text box.
                imgKey1.Attributes.Add("OnClick", PageHelp.ShowKeyboardScript(UserCode));
                imgKey2.Attributes.Add("OnClick", PageHelp.ShowKeyboardScript(PassWord));
                imgKey3.Attributes.Add("OnClick", PageHelp.ShowKeyboardScript(txtValidateCode));
            }
        }
    }
}
