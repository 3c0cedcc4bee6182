/*
 * Two button handlers call PageHelp and CommonFunction: one opens Touch/test/WebForm3.aspx in a
 * 500 by 500 dialog, and the other fills LabelA1 with what GetCode39 returns for a fixed digit
 * string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.UI;
namespace WebView
{
    /// <summary>
    /// 住院证分诊
    /// </summary>
    public partial class WebForm5 : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            PageHelp.ShowDialogDiv(this, PageHelp.MessageControlType.None, "Touch/test/WebForm3.aspx", 500, 500, true);
        }
        protected void ButtonA1_Click(object sender, EventArgs e)
        {
            // Assigning replaces the label text, so repeated clicks do not accumulate output.
            LabelA1.Text = CommonFunction.GetCode39("1231231232", 2, 30, true);
        }
    }
}
