/*
 * Edits an existing unit or creates a new one, choosing the mode by whether the query string
 * carries Id. On first load with Id, BindData fetches the unit and fills the form. btnSave_Click
 * then does one of two things. With Id, it writes the edited fields back through
 * EntityFacadeProxy.UpdateUnits. Without Id, it checks that the typed code is free and sends a new
 * entity, marked for insert, through the same call. After either save, script tells the parent
 * window to refresh and close the floating div.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Prisavia.His.Utilities;
using Prisavia.Utilities;
using Prisavia.Common.UI;

namespace WebView.Units
{
    public partial class UnitsEdit : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the controls only on the first request keeps the user's edits from being
            // overwritten on the save postback.
            if (!IsPostBack)
            {
                if (GetRequestQueryString("Id") != null)
                {
                    BindData();
                }
            }
        }

        public void BindData()
        {
            var unitsId = GetRequestQueryString("Id");
            var hosCodeEntity = GeneralFacadeProxy.GetUnitsById(unitsId);

            // The code goes into both the label and the text box; in edit mode btnSave_Click reads
            // the key back from lblCode, not from txbCode.
            lblCode.Text = hosCodeEntity.Id;
            txbCode.Text = hosCodeEntity.Id;
            txbName.Text = hosCodeEntity.HosName;
            txbProvince.Text = hosCodeEntity.Province;
            txbCity.Text = hosCodeEntity.City;

            ddlProperty.SelectedValue = hosCodeEntity.BusinessNature.ToString();
            ddlState.SelectedValue = hosCodeEntity.State;

            // The script hides the element 'txb' and shows 'lbl', so in edit mode the code appears
            // as read-only text.
            PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "document.getElementById('txb').style.display='none';" +
                "document.getElementById('lbl').style.display='block';");
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (GetRequestQueryString("Id") != null)
            {
                var hosCodeEntity = new HosCodeEntity();
                
                hosCodeEntity.Id = lblCode.Text;
                hosCodeEntity.HosName = txbName.Text.Trim();
                hosCodeEntity.Province = txbProvince.Text.Trim();
                hosCodeEntity.City = txbCity.Text.Trim();
                // An empty selection falls back to "1" before conversion, e.g. SelectedValue ""
                // gives BusinessNature 1.
                hosCodeEntity.BusinessNature =
                    Convert.ToInt32(string.IsNullOrEmpty(ddlProperty.SelectedValue)?"1": ddlProperty.SelectedValue);
                hosCodeEntity.State = ddlState.SelectedValue;
                EntityFacadeProxy.UpdateUnits(hosCodeEntity);

                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "alert('保存成功！');" +
                    "parent.update();" + "parent.CloseFloatDiv();");
            }
            else
            {
                var existingUnit = GeneralFacadeProxy.GetUnitsById(txbCode.Text.Trim());
                // A code that GetUnitsById already returns, or one equal to the fixed value
                // "5282000001", is rejected before anything is saved.
                if (existingUnit != null||txbCode.Text.Trim()=="5282000001")
                {
                    PageHelp.ShowMessage(this, PageHelp.MessageControlType.None, "该单位编码已被使用！");
                    return;
                }
                var hosCodeEntity = new HosCodeEntity();
                // Unlike the edit branch, this entity gets IsOpenIdHolder and ProcessMode.Insert
                // set on HitTestClip before it goes to the same UpdateUnits call.
                hosCodeEntity.HitTestClip.IsOpenIdHolder = true;
                hosCodeEntity.Id = txbCode.Text.Trim();
                hosCodeEntity.HosName = txbName.Text.Trim();
                hosCodeEntity.Province = txbProvince.Text.Trim();
                hosCodeEntity.City = txbCity.Text.Trim();
                hosCodeEntity.BusinessNature = Convert.ToInt32(ddlProperty.SelectedValue);
                hosCodeEntity.State = ddlState.SelectedValue;
                hosCodeEntity.HitTestClip.ProcessMode = ProcessMode.Insert;
                EntityFacadeProxy.UpdateUnits(hosCodeEntity);

                PageHelp.ResponseScript(this, PageHelp.MessageControlType.None, "alert('保存成功！');" +
                    "parent.update();" + "parent.CloseFloatDiv();");
            }
        }
    }
}
