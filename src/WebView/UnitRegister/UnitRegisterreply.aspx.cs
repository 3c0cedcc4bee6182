/*
 * Sends an emailed reply to a unit registration. The first load sets port 25 and fills the
 * recipient from the registration whose Id comes from the query string. Sending builds an
 * SmtpClient from the chosen server and port, using the sender address's part before '@' as the
 * user name. It sends an HTML mail with an optional CC list, then saves a record of the email
 * together with the registration's ReplyState in one UpdateList call and clears the form. Changing
 * the server switches the port between 587 for smtp.gmail.com and 25 for any other server.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Net;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using Prisavia.Utilities;
using System.Net.Mail;

namespace WebView
{
    public partial class UnitRegisterreply : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                txtPort.Text = "25";
                if (!IsPostBack)
                {
                    // The registration Id comes from the query string; the same Id is read again
                    // in btnSend_Click to save the reply.
                    this.BindData(this.GetRequestQueryString("Id"));
                }
            }
        }

        private  void BindData(string id)
        {
            UnitRegisterEntity register = this.CallRemote(_ => new MenuDisFacade().GetRegister(id));
            // If no registration is found, the recipient box stays empty.
            if (register != null)
            {
                this.txtRecevieEmail.Text = register.EMail;
            }
        }

        #region 发送按钮事件
        protected void btnSend_Click(object sender, EventArgs e)
        {
            SmtpClient smtpclient = null;
            MailMessage mailMessage = null;
            // Set only after Send returns. The catch filter therefore handles failures up to and
            // including sending. An exception while saving the record afterwards is not reported
            // as a send failure and propagates.
            bool sent = false;
            try
            {
                string email = "";
                if (!string.IsNullOrEmpty(txtSendEmail.Text.Trim()))
                {
                    email = txtSendEmail.Text.Trim().Split('@')[0];
                }
                smtpclient = new SmtpClient();     // 创建 SmtpClient 对象
                smtpclient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpclient.Host = ddlServerUrl.SelectedItem.Text.Trim();  // 指定 smtp 服务器
                // An empty port box leaves SmtpClient's default port. A non-numeric entry makes
                // Convert.ToInt32 throw, which is caught as a send failure.
                if (!string.IsNullOrEmpty(txtPort.Text.Trim()))
                    smtpclient.Port = Convert.ToInt32(txtPort.Text.Trim());    //指定 smtp 服务器端口
                smtpclient.Credentials = new NetworkCredential(email, txtPwd.Text.Trim());  // 授信任   smpt 用户名与密码   
                // SSL is switched on only for this one host name; every other server connects
                // without it.
                if (ddlServerUrl.SelectedItem.Text.Trim().Equals("smtp.gmail.com"))
                    smtpclient.EnableSsl = true;

                mailMessage = new MailMessage();   //创建一个邮件对象
                mailMessage.IsBodyHtml = true;
                mailMessage.Priority = MailPriority.High;
                MailAddress mailFrom = null;
                if (!string.IsNullOrEmpty(txtSendName.Text.Trim()))
                    mailFrom = new MailAddress(txtSendEmail.Text.Trim(), txtSendName.Text.Trim());
                else
                    mailFrom = new MailAddress(txtSendEmail.Text.Trim());
                mailMessage.From = mailFrom;

                mailMessage.To.Add(txtRecevieEmail.Text.Trim());//接收邮件人   

                if (!string.IsNullOrEmpty(txtCopyTo.Text.Trim()))
                {
                    // Full-width semicolons are converted to ASCII ones. This is written back to
                    // the text box, so the saved CopyTo value also uses ASCII separators.
                    if (txtCopyTo.Text.Trim().IndexOf('；') > -1)
                    {
                        txtCopyTo.Text = txtCopyTo.Text.Replace("；", ";");
                    }
                    string[] addresses = txtCopyTo.Text.Trim().Split(';');
                    foreach (string strSendto in addresses)
                    {
                        if (strSendto.Trim() == "")
                            continue;
                        MailAddress copyto = new MailAddress(strSendto);
                        mailMessage.CC.Add(copyto);
                    }
                }

                mailMessage.Subject = txtEmailTitle.Text.Trim();  //邮件的主题   
                mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;      //解决邮件主题带有中文出现乱码的问题
                mailMessage.Body = txtContent.Text.Trim();
                mailMessage.BodyEncoding = System.Text.Encoding.UTF8;          
                smtpclient.Send(mailMessage);        //发送邮件
                sent = true;

                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "邮件发送成功！");

                RegEmailInfoEntity emailInfo = new RegEmailInfoEntity();
                emailInfo.UnitRegisterId = this.GetRequestQueryString("Id");
                emailInfo.Title = this.txtEmailTitle.Text.Trim();
                emailInfo.Content = this.txtContent.Text.Trim();
                emailInfo.SenderEmail = this.txtSendEmail.Text.Trim();
                emailInfo.CopyTo = this.txtCopyTo.Text.Trim();
                emailInfo.SendTime= GeneralMethod.CurrentSysDateTime;
                emailInfo.StaffId = this.StaffId;
                emailInfo.StaffName = this.StaffName;
                emailInfo.HosCode = this.HosCode;
                emailInfo.ServerUrl = this.ddlServerUrl.SelectedItem.Text.Trim();

                //修改回复状态
                UnitRegisterEntity reg = new UnitRegisterEntity();
                reg.Id = this.GetRequestQueryString("Id");
                reg.ReplyState = "2";
                // The email record and the registration state update are passed together in one
                // list to UpdateList.
                ArrayList entityList = new ArrayList();
                entityList.Add(emailInfo);
                entityList.Add(reg);
                this.BaseProxy.UpdateList(entityList);

                this.txtSendEmail.Text = "";
                this.txtPwd.Text = "";
                this.txtEmailTitle.Text = "";
                this.txtCopyTo.Text = "";
                this.txtContent.Text = "";
                this.txtSendName.Text = "";
            }
            catch (Exception) when (!sent)         //发送邮件失败
            {
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Alert, "邮件发送失败！请查看当前SMTP服务器是否选择正确或发件人邮箱密码是否输入正确");
            }
            finally
            {
                // Disposal runs on success and on failure alike. The null checks cover an
                // exception thrown before either object was created.
                mailMessage?.Dispose();
                smtpclient?.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Keeps the port box in step with the selected server: 587 for smtp.gmail.com, 25 for any
        /// other.
        /// </summary>
        protected void ddlServerUrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ddlServerUrl.SelectedItem.Text.Trim() == "smtp.gmail.com")
            {
                this.txtPort.Text = "587";
            }
            else
            {
                this.txtPort.Text = "25";
            }
        }
    }
}
