/*
 * Loads a subsystem record into an edit form when the query string carries an Id, and saves the
 * form back as a new or updated record. Page_Load fills the controls from the stored entity on the
 * first request only. btnSave_Click checks the port text, checks that the code is unique for this
 * id, then builds an entity from the controls. It adds or updates depending on whether Id is
 * present, then runs script on the parent window.
 */
using System;
using Prisavia.Common.UI;
using Prisavia.Utilities;

namespace WebView.subsys
{
	public partial class SubsysEdit : WebViewPageBase
	{
		#region 事件
		/// <summary>
		/// 初始加载页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Binding only on the first request keeps the user's edits from being overwritten on
			// postback.
			if (!IsPostBack)
			{
				// Without an Id the page is in add mode and the controls keep their markup
				// defaults.
				if (GetRequestQueryString("Id") != null)
				{
					BindData();
				}
			}
		}


		#endregion

		#region 方法

		/// <summary>
		/// 绑定页面数据
		/// </summary>
		public void BindData()
		{
			string id = GetRequestQueryString("Id");
			Prisavia.Utilities.SubsystemEntity subsys = GeneralFacadeProxy.GetSubsysById(id);

			// If no record matches the Id, the form keeps its defaults.
			if (subsys != null)
			{
				this.txbCode.Text = subsys.SubsysCode;
				this.txbName.Text = subsys.SubsysName;
				this.txbPort.Text = subsys.Port.ToString();
				this.txbPath.Text = subsys.RelativeFloder;
				this.txbDetail.Text = subsys.SubsysDetail;
				// The dropdown is matched on the integer's string form, so a value of 1 selects
				// the item whose value is "1".
				this.ddlInstall.SelectedValue = subsys.IsInstallDomain.ToString();
				this.ddlState.SelectedValue = subsys.State.ToString(); 
			}

		}


		#endregion



		protected void btnSave_Click(object sender, EventArgs e)
		{
			// In add mode an empty id is passed to IsUnique.
			string id = "";
			if (GetRequestQueryString("Id") != null)
				id = GetRequestQueryString("Id");

			int port = 0;
			// A blank port is accepted and leaves Port unset on the entity, while non-blank text
			// such as "80a" stops the save.
			if (this.txbPort.Text.Trim() != "" && !int.TryParse(this.txbPort.Text.Trim(), out port))
			{
				PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "端口必须是整数！");
				return;
			}
			if (GeneralFacadeProxy.IsUnique(id, this.txbCode.Text.Trim()))
			{
				SubsystemEntity system = new SubsystemEntity();
				if (GetRequestQueryString("Id") != null)
				{
					system.Id = GetRequestQueryString("Id");
				}
				system.SubsysCode = this.txbCode.Text.Trim();
				system.SubsysName = this.txbName.Text.Trim();
				if (this.txbPort.Text.Trim() != "")
					system.Port = port;
				system.IsInstallDomain = int.Parse(this.ddlInstall.SelectedValue);
				system.State = 1;
				system.State = int.Parse(this.ddlState.SelectedValue);
				system.RelativeFloder = this.txbPath.Text.Trim();
				system.SubsysDetail = this.txbDetail.Text.Trim();

				// Whether Id is in the query string, not anything on the entity, chooses update or
				// add.
				if (GetRequestQueryString("Id") != null)
					EntityFacadeProxy.UpdateSubsys(system);
				else
					EntityFacadeProxy.AddSubsys(system);

				// The script calls update and CloseFloatDiv on the parent window, so the page
				// expects a host page that defines both.
				PageHelp.ResponseScript(this, PageHelp.MessageControlType.Alert, "alert('保存成功！');parent.update();parent.CloseFloatDiv();");

			}
			else
				PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "该子系统代码已使用！");
		}
	}
}
