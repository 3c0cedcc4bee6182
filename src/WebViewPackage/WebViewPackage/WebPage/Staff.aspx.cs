/*
 * Edits one staff record in a pop-up page, where a query-string "id" selects edit mode and its
 * absence selects create mode. On first load Page_Load fills the unit list and, in edit mode,
 * copies the stored record into the form through BindData. Every handler ends by emitting script
 * that shows the password row for a new record or the reset-password row for an existing one,
 * because each response would otherwise render those rows in their default state. button_Click
 * validates the code and the order number, builds a fresh entity from the form and saves it.
 * btnUpFile_Click stores an image and passes its saved name through txbPicPath to that later save.
 */
using System;
using System.Web;
using Prisavia.Common.Domain;
using Prisavia.Common.UI;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace WebView
{
    public partial class Staff : WebViewPageBase
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Copies the posted txbPsw value back into the box's value attribute on every request,
            // so a password typed before an upload or name-change postback is still there
            // afterwards.
            txbPsw.Attributes.Add("value", Request["txbPsw"]);
            // The form is filled only on the first GET; on postbacks the controls keep their
            // posted and view-state values.
            if (!IsPostBack)
            {
                //初始化参数
                Pic.FileTabText = "";
                // InitUnit must run before BindData so ddlUnit already has its options when
                // BindData sets its SelectedValue.
                InitUnit();
                //如果有参数则绑定数据
                if (GetRequestQueryString("id") != null)
                {
                    BindData();
                    // In edit mode the Sex cell is widened and the reset-password row is shown;
                    // create mode shows the password input instead.
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('Sex').colSpan='4';document.getElementById('ResetPsw').style.display='block';");
                }
                else
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('txtPsw').style.display='block';document.getElementById('Psw').style.display='block';");
            }
        }
        //初始化单位选项份
        public void InitUnit()
        {
            // The options are the related hospitals of the current HosCode, with Id as the item
            // value, so a staff HosCode selects the unit whose Id matches it.
            ddlUnit.DataSource = this.CallRemote(s => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        //页面绑定数据
        public void BindData()
        {
            string id = GetRequestQueryString("id");
            // If no staff is found, the form is left blank.
            HspStaffEntity staff = GeneralFacadeProxy.GetStaffById(id);
            if (staff != null)
            {
                #region 页面绑定数据
                txbEmpTitle.Text = staff.EmpTitle;
                txbEmpPosit.Text = staff.EmpPosit;
                // DateTime.MinValue is treated as "no date", so the calendar stays empty rather
                // than showing year 1.
                if (staff.InDate != DateTime.MinValue)
                    ccalInDate.Value = staff.InDate.ToString();
                if (staff.OutDate != DateTime.MinValue)
                    ccalOutDate.Value = staff.OutDate.ToString();
                txbProfType.Text = staff.ProfType;
                txbOrderNum.Text = staff.OrderNum.ToString();
                txbName.Text = staff.Name;
                txbCode.Text = staff.Code;
                // txbOCode keeps the code as loaded, so button_Click can pass both the old and the
                // new code to the duplicate check.
                txbOCode.Text = staff.Code;
                txbPYCode.Text = staff.PYCode;
                txbPsw.Attributes.Add("value", "sdfsdf");
                txbWBCode.Text = staff.WBCode;
                txbCusCode.Text = staff.CusCode;
                txbCusCode2.Text = staff.CusCode2;
                txbStdCode.Text = staff.StdCode;
                ddlState.SelectedValue = staff.State.ToString();
                ddlSex.SelectedValue = staff.Sex.ToString();
                fckIntro.Value = staff.Introduction;
                ddlUnit.SelectedValue = staff.HosCode;
                ddlIsHosAdmin.SelectedValue = staff.IsHosAdmin.ToString();//是否管理员
                if (!string.IsNullOrEmpty(staff.Pic))
                {
                    txbPicPath.Text = staff.Pic;
                    // Only the part after the last backslash is shown; e.g. "x\\y.jpg" shows
                    // "y.jpg", and a name without a backslash is shown whole, since LastIndexOf
                    // returns -1.
                    lblPicPath.Text = "照片文件名：" + staff.Pic.Substring(staff.Pic.LastIndexOf('\\') + 1);
                }
                else
                    lblPicPath.Text = "照片文件名：";

                #endregion
            }
        }
        //保存
        protected void button_Click(object sender, EventArgs e)
        {
            #region 保存前的判断
            // In create mode txbOCode was never filled, so the old code is empty.
            string oldcode = txbOCode.Text.Trim();
            //判断用户编码是否重复
            List<HspStaffEntity> myStaff = GeneralFacadeProxy.GetStaffByCode(txbCode.Text.Trim(), oldcode, ddlUnit.SelectedValue);
            // Any match blocks the save, and the row-visibility script is re-sent together with
            // the alert.
            if (myStaff.Count > 0)
            {
                if (GetRequestQueryString("id") != null)
                {
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                        "document.getElementById('Sex').colSpan='4';document.getElementById('ResetPsw').style.display='block';alert('该用户代码已使用，请重新输入！');");
                }
                else
                {
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                        "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';alert('该用户代码已使用，请重新输入！');");
                }
                return;
            }
            int orderNum;
            // A blank order number passes here and later becomes 999; a non-blank value must parse
            // as an int, so "12a" is rejected before anything is saved.
            if (txbOrderNum.Text.Trim() != "" && !int.TryParse(txbOrderNum.Text.Trim(), out orderNum))
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, (GetRequestQueryString("id") != null
                    ? "document.getElementById('Sex').colSpan='4';document.getElementById('ResetPsw').style.display='block';"
                    : "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';") + "alert('顺序号必须是整数！');");
                return;
            }
            #endregion
            // The entity starts empty, and Id is set only in edit mode.
            HspStaffEntity staffEntity = new HspStaffEntity();
            //将参数的Id值赋给实体类的Id值
            if (!string.IsNullOrEmpty(GetRequestQueryString("id")))
            {
                staffEntity.Id = GetRequestQueryString("id");
            }
            //将页面的数据给实体类的数据     
            staffEntity.EmpTitle = txbEmpTitle.Text.Trim();
            staffEntity.EmpPosit = txbEmpPosit.Text.Trim();
            // The password is hashed and set only when creating. Edits never take Psw from the
            // form; btnReset_Click is the only handler here that changes it for an existing
            // record.
            if (string.IsNullOrEmpty(GetRequestQueryString("id")))
                staffEntity.Psw = CommonFunction.ShaText(txbPsw.Text.Trim());
            staffEntity.InDate = Convert.ToDateTime(ccalInDate.Value);
            if (ccalOutDate.Value != "")
            {
                if (Convert.ToDateTime(ccalOutDate.Value) != DateTime.MinValue)
                    staffEntity.OutDate = Convert.ToDateTime(ccalOutDate.Value);
            }
            // Order number rules: blank gives 999, "0" gives 0 and "7" gives 7.
            if (txbOrderNum.Text.Trim() != "")
            {
                if (Convert.ToInt32(txbOrderNum.Text.Trim()) == 0)
                {
                    staffEntity.OrderNum = 1;
                    staffEntity.OrderNum = 0;
                }
                else
                {
                    staffEntity.OrderNum = Convert.ToInt32(txbOrderNum.Text.Trim());
                }
            }
            else
                staffEntity.OrderNum = 999;
            staffEntity.ProfType = txbProfType.Text.Trim();
            staffEntity.Name = txbName.Text.Trim();
            staffEntity.Code = txbCode.Text.Trim();
            staffEntity.HosCode = ddlUnit.SelectedValue;
            staffEntity.PYCode = txbPYCode.Text.Trim();
            staffEntity.WBCode = txbWBCode.Text.Trim();
            staffEntity.CusCode = txbCusCode.Text.Trim();
            staffEntity.CusCode2 = txbCusCode2.Text.Trim();
            staffEntity.StdCode = txbStdCode.Text.Trim();
            staffEntity.Pic = txbPicPath.Text.Trim();
            staffEntity.Introduction = fckIntro.Value;
            if (!string.IsNullOrEmpty(GetRequestQueryString("id")))
            {
                // The stored record is read again here so that a stored State of 101 is kept
                // whatever ddlState shows; any other state is taken from the drop-down.
                HspStaffEntity staff = GeneralFacadeProxy.GetStaffById(GetRequestQueryString("id"));
                if (staff.State == 101)
                    staffEntity.State = 101;
                else
                    staffEntity.State = Convert.ToInt32(ddlState.SelectedValue);
            }
            else
                staffEntity.State = Convert.ToInt32(ddlState.SelectedValue);
            staffEntity.Sex = Convert.ToInt32(ddlSex.SelectedValue);
            staffEntity.IsHosAdmin = 1;
            staffEntity.IsHosAdmin = Convert.ToInt32(ddlIsHosAdmin.SelectedValue);
            // The same single-entity list call is used for both create and edit.
            BaseProxy.UpdateList(new object[] { staffEntity });

            // The script is written straight into the response and calls the parent window's
            // update and CloseFloatDiv, so the page relies on being hosted by a parent page that
            // defines both functions.
            Response.Write("<script language='javascript'>alert('保存成功！');parent.update();parent.CloseFloatDiv();</script>");
        }

        //上传图片事件
        protected void btnUpFile_Click(object sender, EventArgs e)
        {
            HttpFileCollection hfc = Request.Files;
            if (hfc.Count > 1)//如果有要上传的文件
            {
                System.Web.HttpPostedFile hf = hfc[0];
                if (!string.IsNullOrEmpty(hf.FileName))
                {
                    // The folder is resolved relative to the page and created on the first upload.
                    string uploadFolder = System.Web.HttpContext.Current.Server.MapPath("UpDataFile");
                    if (!System.IO.Directory.Exists(uploadFolder))
                    {
                        System.IO.Directory.CreateDirectory(uploadFolder);
                    }
                    // The suffix is everything after the last dot and is compared in lower case,
                    // so "photo.JPG" gives "jpg" and passes the check.
                    string filesuffix = hf.FileName.Substring(hf.FileName.LastIndexOf('.') + 1);//文件后缀
                    if (Array.IndexOf(new[] { "jpg", "jpeg", "gif", "png", "bmp" }, filesuffix.ToLower()) < 0)//只保存图片，其他文件可能被服务器执行
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, (GetRequestQueryString("id") != null
                            ? "document.getElementById('ResetPsw').style.display='block';"
                            : "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';") + "alert('只能上传图片文件（jpg、jpeg、gif、png、bmp）！');");
                        return;
                    }
                    // This client file name is used only for the label; the file on disk gets a
                    // generated name.
                    string fileName = hf.FileName.Substring(hf.FileName.LastIndexOf('\\') + 1);//获取文件名
                    // A timestamp plus a GUID makes each stored name unique, so two uploads with
                    // the same name do not overwrite each other; only the checked extension is
                    // kept from the client.
                    string savedFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N") + "." + filesuffix;//获取文件名
                    string sSavePath = System.IO.Path.Combine(uploadFolder, savedFileName);
                    hf.SaveAs(sSavePath);

                    // The upload alone does not change the record; txbPicPath carries the saved
                    // name until button_Click stores it in Pic.
                    txbPicPath.Text = savedFileName;
                    lblPicPath.Text = "原文件名为：" + fileName + "；上传后文件名为：" + savedFileName;
                    if (GetRequestQueryString("id") != null)
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                            "document.getElementById('ResetPsw').style.display='block';alert('上传成功！');");
                    }
                    else
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                            "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';alert('上传成功！');");
                    }
                }
            }
            else
            {
                // With no file, the page only shows a prompt and the row-visibility script.
                if (GetRequestQueryString("id") != null)
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('ResetPsw').style.display='block';alert('请选择要上传的图片！');");
                else
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';alert('请选择要上传的图片！');");
            }
        }
        //重置密码
        protected void btnReset_Click(object sender, EventArgs e)
        {
            if (GetRequestQueryString("Id") != null)
            {
                
                // Builds a minimal entity carrying only the id, the new password hash and the
                // unit.
                HspStaffEntity staffEntity = new HspStaffEntity();
                staffEntity.Id = GetRequestQueryString("Id");
                // Uses the same ShaText hashing as a new record's password, applied to the initial
                // password named in the message below.
                staffEntity.Psw = CommonFunction.ShaText("123");
                staffEntity.HosCode = ddlUnit.SelectedValue;
                EntityFacadeProxy.UpdateHspStaff(staffEntity);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Custom, "重置密码成功！初始化密码为\"123\"");
            }
        }
        //当用户名改变时，获取拼音吗和五笔码
        protected void txbName_TextChanged(object sender, EventArgs e)
        {
            // An empty name leaves the existing pinyin and Wubi codes unchanged.
            if (!string.IsNullOrEmpty(txbName.Text.Trim()))
            {
                // Both codes are recomputed from the trimmed name on each change postback, so any
                // manual edits to them are replaced.
                txbPYCode.Text = PingYinWbCode.GetPY(txbName.Text.Trim(), true);
                txbWBCode.Text = PingYinWbCode.GetWBCode(txbName.Text.Trim());
            }
            // The text-change postback re-renders the page, so the mode-dependent rows have to be
            // shown again.
            if (GetRequestQueryString("id") != null)
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                    "document.getElementById('Sex').colSpan='4';document.getElementById('ResetPsw').style.display='block';");
            }
            else
            {
                PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom,
                    "document.getElementById('txtPsw').style.display='block';document.getElementById('Psw').style.display='block';");
            }
        }
    }
}
