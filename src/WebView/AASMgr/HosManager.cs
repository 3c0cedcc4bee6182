/*
 * Backs the hospital-relation management page and its shared page base. WebViewPageBase lazily
 * creates facade proxies bound to the page's ClientInfo and reads a per-unit switch from system
 * config. On HosManager, the dropdown picks a main unit. lsbHos holds the units still available,
 * and lsbSHos holds the units related to that main unit. The add and remove buttons only move list
 * items on the page until Save sends the pairs to UpdateHosRelate. The grid lists existing
 * relations, and each save or delete calls BindData then QueryData so both views match the stored
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using Prisavia.Utilities;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;

namespace WebView
{
    /// <summary>
    /// Each proxy property below uses the same pattern: the proxy is built on first access and
    /// reused for the rest of the page's life, and its Client is set once from ClientInfo at that
    /// moment.
    /// </summary>
    public class WebViewPageBase : PageBase
    {
        /// <summary>
        /// 常规Service
        /// </summary>
        private GeneralFacadeProxy _generalFacadeProxy;
        protected GeneralFacadeProxy GeneralFacadeProxy
        {
            // The ??= style assignment both stores and returns the new proxy, so later calls skip
            // construction and keep the first ClientInfo.
            get
            { return _generalFacadeProxy ?? (_generalFacadeProxy = new GeneralFacadeProxy() { Client = this.ClientInfo }); }
        }
        /// <summary>
        /// 实体Service
        /// </summary>
        private EntityFacadeProxy _entityFacadeProxy;
        protected EntityFacadeProxy EntityFacadeProxy
        {
            get
            { return _entityFacadeProxy ?? (_entityFacadeProxy = new EntityFacadeProxy() { Client = this.ClientInfo }); }
        }

        /// <summary>
        /// 菜单Service
        /// </summary>
        private MenuFacadeProxy _menuFacadeProxy;
        protected MenuFacadeProxy MenuFacadeProxy
        {
            get
            { return _menuFacadeProxy ?? (_menuFacadeProxy = new MenuFacadeProxy() { Client = this.ClientInfo }); }
        }


        /// <summary>
        /// 权限Service
        /// </summary>
        private PermissionFacadeProxy _permissionFacadeProxy;
        protected PermissionFacadeProxy PermissionFacadeProxy
        {
            get
            {
                return _permissionFacadeProxy ?? (_permissionFacadeProxy = new PermissionFacadeProxy
                                                                           {
                                                                               Client = this.ClientInfo
                                                                           });
            }
        }

        /// <summary>
        /// 开启分医院以及分系统的系统统一授权和子系统按钮禁用
        /// </summary>
        /// <param name="hosCode"></param>
        /// <returns></returns>
        public bool IsOpenSubsys(string hosCode)
        {
            // Loads every config row under the key IsOpenNoAuthSubsys, and each ParameterValue is
            // read as a comma-separated unit code and flag.
            List<SysConfigEntity> sysConfigList = this.CallRemote(_ => 
                new EntityFacade().GetSysConfig("IsOpenNoAuthSubsys"));
            foreach (var item in sysConfigList)
            {
                // Example: a value of "H01,是" splits into ["H01", "是"], and spl[0] is compared to
                // hosCode.
                string[] spl = item.ParameterValue.Split(',');
                if (spl[0] == hosCode)
                {
                    // Only the exact literal in the code gives true, and any other flag gives
                    // false. The first row whose code matches decides, and later rows are ignored.
                    if (spl[1] == "是")
                        return true;
                    else
                        return false;
                }
            }
            // An empty config list or no matching unit code falls through to true.
            return true;
        }

    }
    public partial class HosManager : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists and grid are filled only on the first request, and on postbacks the moved list
            // items come from the posted page state. InitDropDown must run before BindData, which
            // reads ddlHos's selection.
            if (!IsPostBack)
            {
                this.InitDropDown();
                this.BindData();
                this.QueryData();
            }
        }
        //绑定下拉框
        private void InitDropDown()
        {
            // GetUnits with three empty arguments is used here and in BindData, and its rows
            // supply the HosName text and Id value columns.
            this.ddlHos.DataSource = new GeneralFacadeProxy().GetUnits("", "", "");
            this.ddlHos.DataTextField = "HosName";
            this.ddlHos.DataValueField = "Id";
            this.ddlHos.DataBind();
        }
        //绑定数据

        public void BindData()
        {
            // Clearing first lets BindData be called again after a dropdown change, save or delete
            // without duplicating units.
            this.lsbHos.Items.Clear();
            DataTable dt = new GeneralFacadeProxy().GetUnits("", "", "");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    this.lsbHos.Items.Add(new ListItem(dr["HosName"].ToString(), dr["Id"].ToString()));
                }
                // Drops the chosen main unit from the available list so it cannot be paired with
                // itself.
                if (this.lsbHos.Items.FindByValue(this.ddlHos.SelectedValue) != null)
                    this.lsbHos.Items.Remove(this.lsbHos.Items.FindByValue(this.ddlHos.SelectedValue));
            }
            // SelectedIndex is -1 when the dropdown has no items, and then the related list is
            // left as it was.
            if (this.ddlHos.SelectedIndex > -1)
            {
                // Relations for the selected main unit are fetched with its Id as the third
                // argument. Each HosId is looked up in lsbHos, so ids not offered there, including
                // the main unit itself, are skipped.
                DataTable dtHos = this.CallRemote(_ => new EntityFacade().GetHosRelate("", "", this.ddlHos.SelectedValue, ""));
                List<ListItem> list = new List<ListItem>();
                foreach (DataRow dr in dtHos.Rows)
                {
                    ListItem li = this.lsbHos.Items.FindByValue(dr["HosId"].ToString());
                    if (li != null) list.Add(li);
                }

                this.lsbSHos.Items.Clear();
                foreach (ListItem li in list)
                {
                    // The same ListItem object moves across, keeping its text and value.
                    this.lsbHos.Items.Remove(li);
                    this.lsbSHos.Items.Add(li);
                }
            }

        }

        protected void ddlHos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The index is kept before removal so the selection stays at the same spot in the
            // source list.
            int pos = this.lsbHos.SelectedIndex;
            if (pos > -1)
            {
                this.lsbSHos.Items.Add(this.lsbHos.SelectedItem);
                this.lsbSHos.SelectedIndex = this.lsbSHos.Items.Count - 1;
                this.lsbHos.Items.Remove(this.lsbHos.SelectedItem);
                // Example: three items with index 2 selected. After removal two remain, and 2 is
                // not below 2, so index 1 is selected. If the list empties, Count-1 is -1 and the
                // selection clears.
                if (pos < this.lsbHos.Items.Count)
                    this.lsbHos.SelectedIndex = pos;
                else this.lsbHos.SelectedIndex = this.lsbHos.Items.Count - 1;
            }
        }
        /// <summary>
        /// Copies every item to the related list, selects the last one, then empties the source
        /// list.
        /// </summary>
        protected void btnAddAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in this.lsbHos.Items)
                this.lsbSHos.Items.Add(li);
            this.lsbSHos.SelectedIndex = this.lsbSHos.Items.Count - 1;
            this.lsbHos.Items.Clear();
        }
        /// <summary>
        /// Mirror of btnAdd_Click, moving the selected related unit back to the available list with
        /// the same index handling.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            int pos = this.lsbSHos.SelectedIndex;
            if (pos > -1)
            {
                this.lsbHos.Items.Add(this.lsbSHos.SelectedItem);
                this.lsbHos.SelectedIndex = this.lsbHos.Items.Count - 1;
                this.lsbSHos.Items.Remove(this.lsbSHos.SelectedItem);
                if (pos < this.lsbSHos.Items.Count)
                    this.lsbSHos.SelectedIndex = pos;
                else this.lsbSHos.SelectedIndex = this.lsbSHos.Items.Count - 1;
            }
        }
        /// <summary>
        /// Mirror of btnAddAll_Click in the opposite direction.
        /// </summary>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in this.lsbSHos.Items)
                this.lsbHos.Items.Add(li);
            this.lsbHos.SelectedIndex = this.lsbHos.Items.Count - 1;
            this.lsbSHos.Items.Clear();
        }

        /// <summary>
        /// Each filter is sent only when its checkbox is checked, trimmed. Otherwise an empty
        /// string is passed, so " A " with chkMainHos checked becomes "A".
        /// </summary>
        private void QueryData()
        {
            string mainHos = "";
            string hos = "";
            if (this.chkMainHos.Checked) mainHos = this.txbMainHos.Text.Trim();
            if (this.chkHos.Checked) hos = this.txbHos.Text.Trim();
            this.sgvList.DataSource = this.CallRemote(_ => new EntityFacade().GetHosRelate(mainHos, hos, "", ""));
            this.sgvList.DataBind();
        }

        /// <summary>
        /// The grid's current PageIndex is not reset, so new filters are shown at the page already
        /// open.
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            this.QueryData();
        }

        /// <summary>
        /// Only rows whose template has both chkSelect and lblId and whose box is checked are
        /// collected, and each is sent with just its Id and the Delete mode.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            List<HosRelateEntity> list = new List<HosRelateEntity>();
            foreach (GridViewRow row in this.sgvList.Rows)
            {
                CheckBox chkSelect = row.FindControl("chkSelect") as CheckBox;
                Label lblId = row.FindControl("lblId") as Label;
                if (chkSelect != null && lblId != null && chkSelect.Checked)
                {
                    var entity = new HosRelateEntity();
                    entity.Id = lblId.Text.Trim();
                    entity.HitTestClip.ProcessMode = ProcessMode.Delete;
                    list.Add(entity);
                }
            }
            // With nothing checked, no call is made and no message is shown.
            if (list.Count > 0)
            {
                this.BaseProxy.UpdateList(list);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Error, "删除成功！");
                // BindData runs too because removed relations return units to the available list.
                this.BindData();
                this.QueryData();
            }
        }
        /// <summary>
        /// PageIndex is set before QueryData so the rebind shows the requested page.
        /// </summary>
        protected void sgvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.sgvList.PageIndex = e.NewPageIndex;
            this.QueryData();
        }

        protected void sgvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Lowercasing lets "Del" or "DEL" match, and the command argument carries the relation
            // Id.
            if (e.CommandName.ToLower() == "del")
            {
                var entity = new HosRelateEntity();
                entity.Id = e.CommandArgument.ToString();
                entity.HitTestClip.ProcessMode = ProcessMode.Delete;
                this.BaseProxy.UpdateList(new object[] { entity });
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Error, "删除成功！");
                this.BindData();
                this.QueryData();
            }
        }

        /// <summary>
        /// Builds one relation per item in lsbSHos, pairing each with the selected main unit. The
        /// whole list goes to UpdateHosRelate together with the main unit Id, and an empty related
        /// list sends an empty list.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            var list = new List<HosRelateEntity>();
            foreach (ListItem li in this.lsbSHos.Items)
            {
                HosRelateEntity entity = new HosRelateEntity
                { MainHosId = this.ddlHos.SelectedValue, HosId = li.Value };
                list.Add(entity);

            }
            this.CallRemote(() => new EntityFacade().UpdateHosRelate(list, this.ddlHos.SelectedValue));
            PageHelp.ShowMessage(this, PageHelp.MessageControlType.Error, "保存成功！");
            this.BindData();
            this.QueryData();
        }
    }
}
