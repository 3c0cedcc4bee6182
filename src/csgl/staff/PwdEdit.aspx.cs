/*
 * Lets a user change a staff member's password. On the first load, a dropdown is filled with staff
 * for the current permission type and hospital code, the current staff is preselected, and a label
 * shows the chosen staff's code. Save hashes the typed old password with CommonFunction.ShaText
 * and compares it with the stored value. It then checks the new password against its confirmation
 * and stores the hashed new password.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using Prisavia.Common.UI;
using Prisavia.Utilities;
using Prisavia.His.Utilities;

namespace WebView.staff
{
	public partial class PwdEdit : WebViewPageBase
	{
		#region 事件
		/// <summary>
		/// 初始加载页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Binding only on the first load keeps the user's dropdown choice across postbacks.
			if (!IsPostBack)
			{
				BindData();
			}
		}



		/// <summary>
		/// 绑定页面数据
		/// </summary>
		public void BindData()
		{
			// If either PermissionType or HosCode is empty, the dropdown stays unbound and the
			// label blank.
			if (!string.IsNullOrEmpty(this.PermissionType) && !string.IsNullOrEmpty(this.HosCode))
			{

				DataTable staff = PermissionFacadeProxy.GetAllStaffs(PermissionType,HosCode);

				this.ddlName.DataSource = staff;
				this.ddlName.DataTextField = "Name";
				this.ddlName.DataValueField = "Id";
				this.ddlName.DataBind();

				this.ddlName.SelectedValue = this.StaffId;
				this.lblCode.Text = GeneralFacadeProxy.GetStaffById(this.ddlName.SelectedValue).Code;

			}
		}


		#endregion

		#region 方法

		protected void btnSave_Click(object sender, EventArgs e)
		{
			string typedOldPsw = this.txbOPsw.Text.Trim();
			string oldPsw = "";
			HspStaffEntity staff = GeneralFacadeProxy.GetStaffById(this.ddlName.SelectedValue);
			//获取密码进行比较

			if (!string.IsNullOrEmpty(staff.Psw))
				oldPsw = staff.Psw;

			// The stored value is compared against the hash of the typed text, so the check works
			// on hashes rather than plain text.
			if (oldPsw == CommonFunction.ShaText(typedOldPsw))
			{
				// Both entries are trimmed before comparing, so leading or trailing spaces are not
				// part of the password.
				if (this.txbPsw.Text.Trim() == this.txbCPsw.Text.Trim())
				{
					try
					{
						string psw = this.txbPsw.Text.Trim();
						// Only Id, HosCode and Psw are set here. What happens to the staff
						// member's other fields is up to UpdateHspStaff.
						HspStaffEntity sEntity = new HspStaffEntity();
						sEntity.Id = this.ddlName.SelectedValue;
						sEntity.HosCode =HosCode;
						sEntity.Psw = CommonFunction.ShaText(psw);

						EntityFacadeProxy.UpdateHspStaff(sEntity);

						PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "更改成功！");
					}
					catch (Exception ex)
					{
						PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "更改失败！" + ex.Message);
					}

				}
				else
				{
					PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "两次输入密码不一样！");
				}
			}
			else
				PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "输入旧密码错误！");
		}

		protected void ddlName_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the code label in step with whichever staff member is now selected.
			this.lblCode.Text = GeneralFacadeProxy.GetStaffById(this.ddlName.SelectedValue).Code;
		}

		#endregion
	}
}
