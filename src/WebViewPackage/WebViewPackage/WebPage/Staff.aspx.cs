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
            txbPsw.Attributes.Add("value", Request["txbPsw"]);
            if (!IsPostBack)
            {
                //初始化参数
                Pic.FileTabText = "";
                InitUnit();
                //如果有参数则绑定数据
                if (GetRequestQueryString("id") != null)
                {
                    BindData();
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('Sex').colSpan='4';document.getElementById('ResetPsw').style.display='block';");
                }
                else
                    PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, "document.getElementById('txtPsw').style.display='block';document.getElementById('Psw').style.display='block';");
            }
        }
        //初始化单位选项份
        public void InitUnit()
        {
            ddlUnit.DataSource = this.CallRemote(s => new EntityFacade().GetRelateHos(HosCode));
            ddlUnit.DataTextField = "HosName";
            ddlUnit.DataValueField = "Id";
            ddlUnit.DataBind();
        }
        //页面绑定数据
        public void BindData()
        {
            string id = GetRequestQueryString("id");
            HspStaffEntity SE = GeneralFacadeProxy.GetStaffById(id);
            if (SE != null)
            {
                #region 页面绑定数据
                txbEmpTitle.Text = SE.EmpTitle;
                txbEmpPosit.Text = SE.EmpPosit;
                if (SE.InDate != DateTime.MinValue)
                    ccalInDate.Value = SE.InDate.ToString();
                if (SE.OutDate != DateTime.MinValue)
                    ccalOutDate.Value = SE.OutDate.ToString();
                txbProfType.Text = SE.ProfType;
                txbOrderNum.Text = SE.OrderNum.ToString();
                txbName.Text = SE.Name;
                txbCode.Text = SE.Code;
                txbOCode.Text = SE.Code;
                txbPYCode.Text = SE.PYCode;
                txbPsw.Attributes.Add("value", "sdfsdf");
                txbWBCode.Text = SE.WBCode;
                txbCusCode.Text = SE.CusCode;
                txbCusCode2.Text = SE.CusCode2;
                txbStdCode.Text = SE.StdCode;
                ddlState.SelectedValue = SE.State.ToString();
                ddlSex.SelectedValue = SE.Sex.ToString();
                fckIntro.Value = SE.Introduction;
                ddlUnit.SelectedValue = SE.HosCode;
                ddlIsHosAdmin.SelectedValue = SE.IsHosAdmin.ToString();//是否管理员
                if (!string.IsNullOrEmpty(SE.Pic))
                {
                    txbPicPath.Text = SE.Pic;
                    lblPicPath.Text = "照片文件名：" + SE.Pic.Substring(SE.Pic.LastIndexOf('\\') + 1);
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
            string oldcode = txbOCode.Text.Trim();
            //判断用户编码是否重复
            List<HspStaffEntity> myStaff = GeneralFacadeProxy.GetStaffByCode(txbCode.Text.Trim(), oldcode, ddlUnit.SelectedValue);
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
            #endregion
            HspStaffEntity stte = new HspStaffEntity();
            //将参数的Id值赋给实体类的Id值
            if (!string.IsNullOrEmpty(GetRequestQueryString("id")))
            {
                stte.Id = GetRequestQueryString("id");
            }
            //将页面的数据给实体类的数据     
            stte.EmpTitle = txbEmpTitle.Text.Trim();
            stte.EmpPosit = txbEmpPosit.Text.Trim();
            if (string.IsNullOrEmpty(GetRequestQueryString("id")))
                stte.Psw = CommonFunction.ShaText(txbPsw.Text.Trim());
            stte.InDate = Convert.ToDateTime(ccalInDate.Value);
            if (ccalOutDate.Value != "")
            {
                if (Convert.ToDateTime(ccalOutDate.Value) != DateTime.MinValue)
                    stte.OutDate = Convert.ToDateTime(ccalOutDate.Value);
            }
            if (txbOrderNum.Text.Trim() != "")
            {
                if (Convert.ToInt32(txbOrderNum.Text.Trim()) == 0)
                {
                    stte.OrderNum = 1;
                    stte.OrderNum = 0;
                }
                else
                {
                    stte.OrderNum = Convert.ToInt32(txbOrderNum.Text.Trim());
                }
            }
            else
                stte.OrderNum = 999;
            stte.ProfType = txbProfType.Text.Trim();
            stte.Name = txbName.Text.Trim();
            stte.Code = txbCode.Text.Trim();
            stte.HosCode = ddlUnit.SelectedValue;
            stte.PYCode = txbPYCode.Text.Trim();
            stte.WBCode = txbWBCode.Text.Trim();
            stte.CusCode = txbCusCode.Text.Trim();
            stte.CusCode2 = txbCusCode2.Text.Trim();
            stte.StdCode = txbStdCode.Text.Trim();
            stte.Pic = txbPicPath.Text.Trim();
            stte.Introduction = fckIntro.Value;
            if (!string.IsNullOrEmpty(GetRequestQueryString("id")))
            {
                HspStaffEntity staff = GeneralFacadeProxy.GetStaffById(GetRequestQueryString("id"));
                if (staff.State == 101)
                    stte.State = 101;
                else
                    stte.State = Convert.ToInt32(ddlState.SelectedValue);
            }
            else
                stte.State = Convert.ToInt32(ddlState.SelectedValue);
            stte.Sex = Convert.ToInt32(ddlSex.SelectedValue);
            stte.IsHosAdmin = 1;
            stte.IsHosAdmin = Convert.ToInt32(ddlIsHosAdmin.SelectedValue);
            BaseProxy.UpdateList(new object[] { stte });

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
                    string aa = System.Web.HttpContext.Current.Server.MapPath("UpDataFile");
                    if (!System.IO.Directory.Exists(aa))
                    {
                        System.IO.Directory.CreateDirectory(aa);
                    }
                    string filesuffix = hf.FileName.Substring(hf.FileName.LastIndexOf('.') + 1);//文件后缀
                    if (Array.IndexOf(new[] { "jpg", "jpeg", "gif", "png", "bmp" }, filesuffix.ToLower()) < 0)//只保存图片，其他文件可能被服务器执行
                    {
                        PageHelp.ResponseScript(this, PageHelp.MessageControlType.Custom, (GetRequestQueryString("id") != null
                            ? "document.getElementById('ResetPsw').style.display='block';"
                            : "document.getElementById('Psw').style.display='block';document.getElementById('txtPsw').style.display='block';") + "alert('只能上传图片文件（jpg、jpeg、gif、png、bmp）！');");
                        return;
                    }
                    string fileName = hf.FileName.Substring(hf.FileName.LastIndexOf('\\') + 1);//获取文件名
                    string fileNmae = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + "." + filesuffix;//获取文件名
                    string sSavePath = System.IO.Path.Combine(aa, fileNmae);
                    hf.SaveAs(sSavePath);

                    txbPicPath.Text = fileNmae;
                    lblPicPath.Text = "原文件名为：" + fileName + "；上传后文件名为：" + fileNmae;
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
                
                HspStaffEntity stte = new HspStaffEntity();
                stte.Id = GetRequestQueryString("Id");
                stte.Psw = CommonFunction.ShaText("123");
                stte.HosCode = ddlUnit.SelectedValue;
                EntityFacadeProxy.UpdateHspStaff(stte);
                PageHelp.ShowMessage(this, PageHelp.MessageControlType.Custom, "重置密码成功！初始化密码为\"123\"");
            }
        }
        //当用户名改变时，获取拼音吗和五笔码
        protected void txbName_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txbName.Text.Trim()))
            {
                txbPYCode.Text = PingYinWbCode.GetPY(txbName.Text.Trim(), true);
                txbWBCode.Text = PingYinWbCode.GetWBCode(txbName.Text.Trim());
            }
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
