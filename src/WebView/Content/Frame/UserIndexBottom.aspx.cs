using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Common.UI;

namespace WebView.Content.Frame
{
    public partial class UserIndexBottom : PageBase
    {
    }
}
