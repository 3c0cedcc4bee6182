/*
 * Code-behind for the landing page, which fills the header labels with the current unit,
 * department, role, staff and subsystem names and builds the menu into Label1. All of this runs
 * only when the base page has a hospital code, and only the labels wait for that unit to be found.
 * The IsStaffPerm setting chooses whether the staff id also goes to CreateMenu.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Prisavia.Common.UI;
using Prisavia.Common.Domain;
using System.Text.RegularExpressions;
using Prisavia.Utilities;
using Prisavia.Common.Surface;
using Prisavia;
using Prisavia.His.Utilities;
namespace WebView
{
    public class Index : WebViewPageBase
    {
        protected HtmlForm form1;
        protected Label lblHosCodeNm;
        protected Label lblStaffNm;
        protected Label lblDeptNm;
        protected Label lblRole;
        protected Label lblSubSys;
        protected LabelA Label1;

        protected void Page_Init(object sender, EventArgs e)
        {
            this.IsShowLoading = false;
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.HosCode))
            {
                HosCodeEntity hosCodeEntity = GeneralFacadeProxy.GetUnitsById(this.HosCode);
                if (hosCodeEntity != null)
                {
                    this.lblHosCodeNm.Text = hosCodeEntity.HosName;
                    this.Title = hosCodeEntity.HosName;

                    this.lblDeptNm.Text = this.DeptName;
                    this.lblRole.Text = this.RoleName;
                    this.lblStaffNm.Text = this.StaffName;
                    this.lblSubSys.Text = string.IsNullOrEmpty(this.SubsystemName) ? "示例管理平台" : this.SubsystemName;

                }
                // The query-string key is itself encoded with Bianma64 before lookup, and the
                // value found is decoded with Jiema64.
                string roleId = Prisavia.Common.UI.CommonFunction.Jiema64(GetRequestQueryString(Prisavia.Common.UI.CommonFunction.Bianma64("roleId")));

                // Exact, case-sensitive match, so "True" or a missing key leaves the role-only
                // menu.
                bool isStaffPerm = System.Configuration.ConfigurationManager.AppSettings["IsStaffPerm"] == "true";

                if (!isStaffPerm)
                    this.MenuFacadeProxy.CreateMenu(this, Label1, 6, roleId, this.SubsystemId);
                else
                    this.MenuFacadeProxy.CreateMenu(this, Label1, 6, roleId, this.SubsystemId, this.StaffId);

            }


        }

        // <summary> 
        // 按字节数截取字符串（汉字按两个字节计算），超长时截取到不超过 l-3 个字节
        // </summary> 
        //<param name="s">要截取的字符串</param> 
        // <param name="l">截取的长度</param> 
        //  <returns>截取后的字符</returns>     
        public static string GetStr(string s, int l)
        {
            string temp = s;
            if (System.Text.RegularExpressions.Regex.Replace(temp, @"[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= l)
            {
                return temp;
            }

            // For "ab中文" and l = 5 the width is 6, so lengths 4, 3, 2 are tried: "ab中" is 4, over
            // l - 3 = 2, and "ab" is 2 and is returned. With l under 3 nothing fits and the empty
            // string comes back.
            for (int i = temp.Length; i >= 0; i--)
            {
                temp = temp.Substring(0, i);
                if (System.Text.RegularExpressions.Regex.Replace(temp, @"[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= l - 3)
                {
                    return temp;
                }
            }

            return "";

        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
        }
    }
}
