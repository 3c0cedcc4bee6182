/*
 * Overrides the base page's hospital code, department, staff ID and staff name so each returns a
 * fixed fallback when nothing is set. The hospital code keeps its own session entry. The other
 * three go through the base properties and write the fallback back into them on the first empty
 * read, so later reads return that stored value.
 */
using System.Web;
using Prisavia.Common.UI;

namespace WebView
{
    /// <summary>
    /// 自定义基类页面
    /// </summary>
    public class CustomPageBase : PageBase
    {
        /// <summary>
        /// 医院HosCode
        /// </summary>
        public override string HosCode
        {
            get
            {
                string hosCode = "5260000001";
                // Only null is tested, so an empty string stored in the session is returned as is
                // rather than replaced by the fallback.
                if (Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] != null)
                {
                    hosCode = Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"].ToString();
                }
                return hosCode;
            }
            protected set
            {
                Session["{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode"] = value;
            }
        }
        /// <summary>
        /// 当前科室ID
        /// </summary>
        public override string DeptId
        {
            get
            {
                // Both null and empty trigger the fallback, and writing it through the base setter
                // leaves the base value holding it afterwards.
                if(string.IsNullOrEmpty(base.DeptId))
                {
                    base.DeptId="294";
                }
                return base.DeptId;
            }

            protected  set
            {
                base.DeptId = value;
            }
        }
      public override  string StaffId
        {
            get
            {
                if (string.IsNullOrEmpty(base.StaffId))
                {
                    base.StaffId = "431";
                }
                return base.StaffId;
            }

         protected  set
            {
                base.StaffId = value;
            }
        }
      public override string StaffName
      {
          get
          {
              if (string.IsNullOrEmpty(base.StaffName))
              {
                  base.StaffName = "王小明";
              }
              return base.StaffName;
          }
          protected set
          {
              base.StaffName = value;
          }
      }
    }
}
