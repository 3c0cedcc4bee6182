/*
 * Builds remote-call descriptors for menu and permission operations on GeneralFacade, and turns
 * the returned menu entries into a rendered page menu. Most calls fill a PluginCond with the
 * plugin assembly key, the facade type name, a method-name string and named parameters, then pass
 * it to BaseFactory.Invoke. GetWebFromSet instead calls the facade through BaseProxy.Execute. The
 * CreateMenu overloads fetch entries through these calls, prune top-level folders that have no
 * children, and pass the rest to MenuManager.CreateMenu with "Default.aspx".
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisavia.Common.Surface;
using Prisavia.Common.UI;
using Prisavia.Utilities;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;
using System.Web.UI;

namespace WebView
{
    public class MenuFacadeProxy : FunctionProxy
    {
        #region Remote

        /// <summary>
        /// Plugin assembly key that every PluginCond built in this class carries.
        /// </summary>
        private const string AssemblyGuid = "ebe58669-a515-4c82-95c4-815a1bf84996";
        private const string FacadeName = "Prisavia.Common.Domain.GeneralFacade";

        /// <summary>
        /// 批量更新菜单权限
        /// </summary>
        public void UpdateList(ArrayList array)
        {
            // An empty list returns without making any remote call.
            if (array.Count > 0)
            {
                PluginCond cond = new PluginCond();
                cond.Guid = AssemblyGuid;
                cond.TypeName = typeof(GeneralFacade).FullName;
                // The method name is a plain string, so renaming the facade method does not update
                // it here.
                cond.MethodName = "UpdateList";
                cond.Parameters.Add(new Parameter("UpdateList", array));
                base.BaseFactory.Invoke(cond);
            }
        }

        /// <summary>
        /// 通过子系统和医院code获取菜单
        /// </summary>
        public List<HspPermResxEntity> GetWebFromSet(string subsysId, string hosCode)
        {
            // Unlike the other reads, this one calls GeneralFacade directly inside
            // BaseProxy.Execute and passes null as the first argument.
            return BaseProxy.Execute(_ => new GeneralFacade().GetWebFromSet(null, subsysId, hosCode));
        }

        /// <summary>
        /// 通过角色ID和子系统ID获取菜单
        /// </summary>
        public List<WebFromSetEntity> GetWebFromSetByRoleId(string roleId,
            string subSysid)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = typeof(GeneralFacade).FullName;
            cond.MethodName = "GetWebFromSetByRoleId";
            cond.Parameters.Add(new Parameter("RoleId", roleId));
            cond.Parameters.Add(new Parameter("SubSysId", subSysid));
            return this.BaseFactory.Invoke<List<WebFromSetEntity>>(cond);
        }

        /// <summary>
        /// Fetches the menu entries assigned to one staff member within a subsystem. The CreateMenu
        /// overload that takes a staff ID prefers this list over the role list.
        /// </summary>
        public List<WebFromSetEntity> GetWebFromSetByStaffId(string staffId,
            string subSysid)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = typeof(GeneralFacade).FullName;
            cond.MethodName = "GetWebFromSetByStaffId";
            cond.Parameters.Add(new Parameter("StaffId", staffId));
            cond.Parameters.Add(new Parameter("SubSysId", subSysid));
            return this.BaseFactory.Invoke<List<WebFromSetEntity>>(cond);
        }

        /// <summary>
        /// 判断菜单类型是否是TAB控件类型
        /// </summary>
        public bool IsTabControl(string id)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = typeof(GeneralFacade).FullName;
            cond.MethodName = "IsTabControl";
            cond.Parameters.Add(new Parameter("Id", id));
            return this.BaseFactory.Invoke<bool>(cond);
        }

        /// <summary>
        /// 根据菜单Id查询菜单对象
        /// </summary>
        /// <param name="_id">菜单Id</param>
        public HspPermResxEntity GetWebFromSetById(string _id)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = typeof(GeneralFacade).FullName;
            cond.MethodName = "GetWebFromSetById";
            cond.Parameters.Add(new Parameter("Id", _id));
            return this.BaseFactory.Invoke<HspPermResxEntity>(cond);
        }

        /// <summary>
        /// 根据角色Id查询菜单
        /// </summary>
        /// <param name="roleId">角色Id</param>
        /// <param name="subSysId">子系统Id</param>
        public void CreateMenu(Page page, LabelA control, int desktopCount, string roleId, string subSysId)
        {
            List<WebFromSetEntity> _list = GetWebFromSetByRoleId(roleId, subSysId);
            // Candidates for removal are top-level entries (ParentId "0") with no Src, which serve
            // only as folders.
            var _query = _list.Where(item => string.IsNullOrEmpty(item.Src) && item.ParentId == "0");
            // Keeps only the candidates whose Id no entry uses as its ParentId. For example, A (Id
            // "1", ParentId "0", Src empty) with child B (ParentId "1") stays, while C (Id "3",
            // ParentId "0", Src empty) with no children is removed. ToList fixes the set before
            // removal, so the loop does not change the sequence it walks.
            var query = _query.Where(x => !_list.Select(xx => xx.ParentId).Contains(x.Id)).ToList();
            for (int i = 0; i < query.Count(); i++)
                _list.Remove(query.ElementAt(i));

            Prisavia.Common.UI.MenuManager.CreateMenu(_list, page, control, desktopCount, "Default.aspx");
        }

        public void CreateMenu(Page page, LabelA control, int desktopCount, string roleId, string subSysId, string staffId)
        {
            // Staff-specific entries take precedence; the role's entries are used only when the
            // staff list is empty.
            List<WebFromSetEntity> _listByStaff = GetWebFromSetByStaffId(staffId, subSysId);
            if (_listByStaff.Count == 0)
            {
                List<WebFromSetEntity> _list = GetWebFromSetByRoleId(roleId, subSysId);
                var _query = _list.Where(item => string.IsNullOrEmpty(item.Src) && item.ParentId == "0");
                var query = _query.Where(x => !_list.Select(xx => xx.ParentId).Contains(x.Id)).ToList();
                for (int i = 0; i < query.Count(); i++)
                    _list.Remove(query.ElementAt(i));

                Prisavia.Common.UI.MenuManager.CreateMenu(_list, page, control, desktopCount, "Default.aspx");
            }
            else
            {
                // Applies the same pruning of childless top-level folders as the role-only
                // overload, this time to the staff list.
                var _query = _listByStaff.Where(item => string.IsNullOrEmpty(item.Src) && item.ParentId == "0");
                var query = _query.Where(x => !_listByStaff.Select(xx => xx.ParentId).Contains(x.Id)).ToList();
                for (int i = 0; i < query.Count(); i++)
                    _listByStaff.Remove(query.ElementAt(i));

                Prisavia.Common.UI.MenuManager.CreateMenu(_listByStaff, page, control, desktopCount, "Default.aspx");
            }
        }

        #endregion Remote
    }
}
