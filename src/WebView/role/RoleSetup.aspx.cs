/*
 * Dialog page that adds a role, or edits one when the query string has an id. On first load it
 * fills the unit list and, in edit mode, the form fields. Saving builds an HspRoleEntity from the
 * form, then calls update or add according to that same id. Afterwards it alerts and calls update
 * and CloseFloatDiv on the parent window hosting the dialog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Prisavia.Common.UI;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using Prisavia.Common.Domain;


namespace WebView.role
{
    public partial class RoleSetup : WebViewPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {

                // Units load before BindData so that setting SelectedValue to the role's HosCode
                // can match an option.
                InitUnit();
                if (GetRequestQueryString("id") != null)
                {
                    BindData();
                }

            }
        }

        public void InitUnit()
        {
            ddlUnit.DataSource = this.CallRemote(_ => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        public void BindData()
        {
            var id = GetRequestQueryString("id");
            HspRoleEntity role =
                                     GeneralFacadeProxy.GetRoleById(id);
            // If no role matches the id, the form stays empty.
            if (role!=null)
            {
                txbName.Text = role.Name;
                txbCode.Text = role.Code;
                txbRemark.Text = role.Remark;
                ddlUnit.SelectedValue = role.HosCode;
            }


        }

        protected void button_Click(object sender, EventArgs e)
        {
            HspRoleEntity role = new HspRoleEntity();
            // The id decides both the entity's Id and whether UpdateHspRole or AddHspRoleEntity
            // runs.
            if (GetRequestQueryString("id") != null)

            {
                role.Id = GetRequestQueryString("id");
            }
            role.Name = txbName.Text.Trim();
            role.Code = txbCode.Text.Trim();
            role.HosCode = ddlUnit.SelectedValue;
            role.Remark = txbRemark.Text.Trim();
            if (GetRequestQueryString("id") != null)        //编辑更新
                this.EntityFacadeProxy.UpdateHspRole(role);
            else    //添加
                this.EntityFacadeProxy.AddHspRoleEntity(role);

            // The script runs whatever either save call returns.
            PageHelp.ResponseScript(this, PageHelp.MessageControlType.Box, "alert('保存成功！');parent.update();parent.CloseFloatDiv();");

        }




    }
}
