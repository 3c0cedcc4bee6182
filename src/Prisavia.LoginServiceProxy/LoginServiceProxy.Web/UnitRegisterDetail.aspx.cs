/*
 * Shows one unit registration, selected by the Id in the query string, in text boxes alongside a
 * grid of reply emails. Page_Load calls BindData on every request that carries an Id, postbacks
 * included. Paging reruns BindData with the same Id.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Prisavia.Common.Domain;
using Prisavia.Common.UI;
using Prisavia.Utilities;
using System.Data;
using System.Web.UI.HtmlControls;

namespace WebView
{
    public class UnitRegisterDetail : PageBase
    {

        protected HtmlLink css;
        protected HtmlForm form1;

        protected PanelA PanelA1;
        protected TextBoxA txbUnitName;
        protected TextBoxA txbContactName;
        protected TextBoxA txbProvince;
        protected TextBoxA txbContactPhone;
        protected TextBoxA txbCity;
        protected TextBoxA txbEmail;
        protected TextBoxA txbReplyState;
        protected TextBoxA txbRegTime;
        protected TextBoxA txbContent;
        protected LabelA lbReply;
        protected SmartGridViewA sgvEmail;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["Id"]))
            {
                this.BindData(Request.QueryString["Id"]);
            }
        }

        protected void BindData(string unitId)
        {
            DataTable dt = this.CallRemote(_ => new UnitRegisterFacade().GetEmailByRegId(unitId));
            // The grid is bound only when emails exist. Otherwise the label says there is no reply
            // information yet.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.sgvEmail.DataSource = dt;
                this.sgvEmail.DataBind();
            }
            else
                this.lbReply.Text = "回复信息暂无";

            var reg = this.CallRemote(_ => new MenuDisFacade().GetRegister(unitId));
            // The registration fields are filled only when GetRegister returns a record.
            if (reg != null)
            {
                txbUnitName.Text = reg.UnitName;
                txbCity.Text = reg.City;
                txbContactName.Text = reg.ContactName;
                txbContactPhone.Text = reg.Phone;
                txbContent.Text = reg.Message;
                txbEmail.Text = reg.EMail;
                txbProvince.Text = reg.Province;
                txbRegTime.Text = reg.RegTime.ToString();
                // ReplyState "1" shows "not replied". Any other value, null included, shows
                // "replied".
                txbReplyState.Text = (reg.ReplyState == "1" ? "未回复" : "已回复");
            }
        }

        protected void SmartGridViewA1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            sgvEmail.PageIndex = e.NewPageIndex;
            // The grid keeps no data, so the new page appears only after BindData reloads it.
            BindData(Request.QueryString["Id"]);
        }
        protected void sgvEmail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows hold lbContent. Header, footer and pager rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lb = e.Row.FindControl("lbContent") as Label;
                // A 25-character message shows its first 20 characters plus "...". The full text
                // stays in the tooltip.
                if(lb.Text.Length>20)
                {
                    lb.ToolTip = lb.Text;
                    lb.Text = lb.Text.Substring(0, 20) + "...";
                }
            }
        }
    }
}
