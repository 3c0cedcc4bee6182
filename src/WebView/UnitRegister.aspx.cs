/*
 * Takes a unit registration form and stores it as a single UnitRegisterEntity through
 * BaseProxy.UpdateList, then shows a confirmation message and clears the inputs. Reset clears the
 * inputs without saving.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Prisavia.Common.UI;
using Prisavia.Utilities;

namespace WebView {
    public partial class UnitRegister : PageBase {
        protected void Page_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// The empty override replaces PageBase's load hook, so its body does nothing for this
        /// page.
        /// </summary>
        protected override void PageBase_Load(object sender, EventArgs e) {
        }

        protected void btnRegister_Click(object sender, EventArgs e) {
            var list = new List<UnitRegisterEntity>();
            // Uses GeneralMethod.CurrentSysDateTime as the registration time rather than a
            // client-supplied value.
            DateTime current = GeneralMethod.CurrentSysDateTime;
            // State and ReplyState both start as "1". Sex takes the first value when rad1 is
            // checked and the second otherwise, including when neither radio is checked.
            var entity = new UnitRegisterEntity() {
                UnitName = txbUnitName.Text,
                Province = txbProvince.Text,
                City = txbCity.Text,
                ContactName = txbContactName.Text,
                Phone = txbContacePhone.Text,
                EMail = txbEmail.Text,
                RegTime = current,
                Message = txbRemark.Text,
                State = "1",
                ReplyState="1",
                Sex = rad1.Checked ? "男" : "女",
            };
            list.Add(entity);
            BaseProxy.UpdateList(list);
            PageHelp.ShowMessage(this, PageHelp.MessageControlType.Error, "已提交注册信息，如审核成功，我们将通过邮箱给您回复");
            ClearTxb();
        }

        protected void btnReset_Click(object sender, EventArgs e) {
            ClearTxb();
        }
        protected void ClearTxb() {
            // Only direct children of form1 and divForm are visited, and the check is for exactly
            // TextBoxA, so nested boxes and subclasses keep their text.
            var controls = new Control[] { form1, divForm };
            foreach (var control in controls) {
                foreach (Control item in control.Controls) {
                    if (item.GetType() == typeof(TextBoxA)) {
                        ((TextBoxA)item).Text = "";
                    }
                }
            }
        }
    }
}
