using Prisavia.Common.UI;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebView.login;

namespace WebView.login
{
    public partial class MenuDistribute
    {
    }
}
