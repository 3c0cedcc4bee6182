/*
 * Gives pages that need a log-in typed access to per-user values held in session state, and checks
 * each request during Load. Each value lives under its own session key. The setters are protected,
 * so only derived pages write them, and ClearBasePageSession removes every value through the Keys
 * array. On Load a visitor with no StaffId goes to ~/Default.aspx. A page listed among all
 * permission codes but absent from the user's codes is then refused with 403.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace Prisavia.Common.UI
{
    /// <summary>Who calls the facades, as the proxies' Client.</summary>
    [Serializable]
    public class ClientInfo
    {
    }

    /// <summary>
    /// The page of a logged-in user: reads the session keys the log-in pages write, and refuses a page
    /// without log-in (back to ~/Default.aspx) or outside the user's permissions.
    /// </summary>
    public class PageBase : Page
    {
        /// <summary>
        /// Only equality of these key strings matters; each one must also appear in Keys to be
        /// cleared.
        /// </summary>
        private const string HosCodeKey = "{4080A97F-B7B5-4061-8422-62A0928E7E86}HosCode";
        private const string StaffIdKey = "{128B077E-AF32-4547-81E3-884768CFF37C}StaffId";
        private const string StaffNameKey = "{31F2E757-9763-4bce-9F2E-449368963D4D}StaffName";
        private const string StaffCodeKey = "{0542A8C9-BE0A-4bf5-BBD3-F4C3BA1D0E3C}StaffCode";
        private const string StaffEntityKey = "{E869F41B-2018-4cc8-BFF4-F2F1A3714E11}StaffEntity";
        private const string DeptNameKey = "{E2F32EFF-B83D-47e8-B787-44E80EF65A53}DeptName";
        private const string DeptIdKey = "{E8073BDD-24AB-486d-BA49-7F62D5ED6529}DeptId";
        private const string DeptCodeKey = "{EF24AABB-7703-4ae9-93B8-F9F72D34250B}DeptCode";
        private const string RoleNameKey = "{C4D50C37-939B-4118-929F-1EBE82F2FE79}RoleName";
        private const string RoleIdKey = "{ACC90405-88B9-4b08-A2B6-CF575344CB50}RoleId";
        private const string RoleCodeKey = "{E0E96DB8-536E-405e-AB68-A5610B74F47C}RoleCode";
        private const string IsAdminKey = "{B1424016-F755-4223-9388-2C7FE92172CE}IsAdmin";
        private const string SubsystemIdKey = "{EF4702EC-2F15-4E47-B9B6-8D3A60D06194}SubsystemId";
        private const string SubsystemCodeKey = "{6E467686-7E77-4F0E-9D9D-3029F1042F63}SubsystemCode";
        private const string SubsystemNameKey = "{B0841F1D-CFF8-4026-86CD-6CA37C2D445C}SubsystemName";
        private const string AllPermKey = "{88333215-E188-4a7d-B587-4803726562E8}AllPerm";
        private const string UserPermKey = "{F9F330FB-D096-43d1-8E8E-65285C39AB56}UserPerm";

        /// <summary>
        /// Lists every key, including those with no property in this class, so clearing the session
        /// removes them all; a key left out of this array survives ClearBasePageSession.
        /// </summary>
        private static readonly string[] Keys =
        {
            HosCodeKey, StaffIdKey, StaffNameKey, StaffCodeKey, StaffEntityKey, DeptNameKey, DeptIdKey, DeptCodeKey,
            RoleNameKey, RoleIdKey, RoleCodeKey, IsAdminKey, SubsystemIdKey, SubsystemCodeKey, SubsystemNameKey,
            AllPermKey, UserPermKey
        };

        private BaseProxy _baseProxy;

        public PageBase()
        {
            IsShowLoading = true;
            // The lambda calls the virtual method, so a derived page's override runs in its place
            // and must call the base to keep the log-in and permission checks.
            Load += (sender, e) => PageBase_Load(sender, e);
        }

        private static HttpSessionState CurrentSession
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Session; }
        }

        private static string Read(string key)
        {
            var session = CurrentSession;
            // Null when there is no request or session, or when the key is absent; any other
            // stored object comes back as its ToString.
            return session == null || session[key] == null ? null : session[key].ToString();
        }

        private static void Write(string key, object value)
        {
            // Needs a live session; CurrentSession is null outside a request.
            CurrentSession[key] = value;
        }

        /// <summary>
        /// Each property reads or writes the session on every access, so a value set on one page is
        /// seen by later requests of the same session.
        /// </summary>
        public virtual string HosCode { get { return Read(HosCodeKey); } protected set { Write(HosCodeKey, value); } }
        public virtual string StaffId { get { return Read(StaffIdKey); } protected set { Write(StaffIdKey, value); } }
        public virtual string StaffName { get { return Read(StaffNameKey); } protected set { Write(StaffNameKey, value); } }
        public virtual string DeptId { get { return Read(DeptIdKey); } protected set { Write(DeptIdKey, value); } }
        public virtual string DeptName { get { return Read(DeptNameKey); } protected set { Write(DeptNameKey, value); } }
        public virtual string RoleId { get { return Read(RoleIdKey); } protected set { Write(RoleIdKey, value); } }
        public virtual string RoleName { get { return Read(RoleNameKey); } protected set { Write(RoleNameKey, value); } }
        public virtual string SubsystemId { get { return Read(SubsystemIdKey); } protected set { Write(SubsystemIdKey, value); } }
        public virtual string SubsystemName { get { return Read(SubsystemNameKey); } protected set { Write(SubsystemNameKey, value); } }

        /// <summary>The log-in type of the permission calls, from appSettings.</summary>
        public string PermissionType { get { return ConfigurationManager.AppSettings["PermissionType"]; } }
        /// <summary>
        /// Read from appSettings on each access; null when the setting is absent.
        /// </summary>
        public string LogOnType { get { return ConfigurationManager.AppSettings["LogOnType"]; } }

        /// <summary>Whether the page shows the loading layer while it posts back.</summary>
        public bool IsShowLoading { get; set; }

        public ClientInfo ClientInfo
        {
            // A new, empty ClientInfo on every read.
            get { return new ClientInfo(); }
        }

        public BaseProxy BaseProxy
        {
            // Created on first use and kept for this page instance only.
            get { return _baseProxy ?? (_baseProxy = new BaseProxy()); }
        }

        /// <summary>The query string value, or null when the request has none.</summary>
        public string GetRequestQueryString(string name)
        {
            return Request.QueryString[name];
        }

        /// <summary>A url relative to this page, made absolute from the site root.</summary>
        public string WrapUrl(string url)
        {
            return ResolveUrl(url);
        }

        /// <summary>Removes every log-in key from the session.</summary>
        public void ClearBasePageSession()
        {
            var session = CurrentSession;
            if (session == null)
                return;
            foreach (string key in Keys)
                session.Remove(key);
        }

        protected virtual void PageBase_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(StaffId))
            {
                // Redirect with endResponse true stops the request, so permissions are checked
                // only for a signed-in staff member.
                Response.Redirect("~/Default.aspx", true);
                return;
            }
            var all = Session[AllPermKey] as List<string>;
            var user = Session[UserPermKey] as List<string>;
            // '~/Sys/User.aspx' becomes 'Sys/User.aspx', the form that Contains compares against.
            string path = Request.AppRelativeCurrentExecutionFilePath.TrimStart('~', '/');
            // A page missing from the full list is open to any logged-in user, and a listed page
            // needs the user's list to hold it too; with no user list it is refused. Example: all
            // = ['/sys/user.aspx'], user = null, path 'Sys/User.aspx' gives 403.
            if (all != null && Contains(all, path) && (user == null || !Contains(user, path)))
            {
                Response.StatusCode = 403;
                Response.Write("没有访问该页面的权限！");
                Response.End();
            }
        }

        private static bool Contains(List<string> codes, string path)
        {
            // Trims ~ and / from each code and compares without regard to case, so '~/SYS/a.aspx'
            // matches 'sys/A.aspx'.
            return codes.Exists(c => string.Equals(c.TrimStart('~', '/'), path, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>A page that works without a log-in.</summary>
    public class FunctionPage : Page
    {
    }
}
