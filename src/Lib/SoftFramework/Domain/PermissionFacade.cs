/*
 * Answers log-in and permission lookups for a staff in a unit: matching the staff by code and
 * password, and listing the roles, departments and menus linked to a staff or a role. Role and
 * staff menus share HeldPerms. The by-code role and department lookups reuse GeneralFacade's
 * queries and map their rows to entities.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisavia.Ormapping;
using Prisavia.Utilities;

namespace Prisavia.Common.Domain
{
    /// <summary>Log-in checks and the permissions of roles and staff. The log-in type argument is not used.</summary>
    public class PermissionFacade
    {
        /// <summary>The staff of the unit with that code and password hash, or null.</summary>
        public StaffEntity CheckPsw(string type, string userCode, string passWord, string hosCode, bool isErp)
        {
            // The passWord argument is compared as given with the stored Psw, so it must already
            // be in the stored form; when nothing matches, FirstOrDefault gives null.
            return Mapper.Select<StaffEntity>("\"Code\" = @p0 and \"HosCode\" = @p1 and \"Psw\" = @p2", userCode, hosCode, passWord)
                .FirstOrDefault();
        }

        public StaffEntity GetUser(string type, string userCode, string hosCode, bool isErp)
        {
            return Mapper.Select<StaffEntity>("\"Code\" = @p0 and \"HosCode\" = @p1", userCode, hosCode).FirstOrDefault();
        }

        public List<RoleEntity> GetRoles(string type, string userCode, string hosCode, bool isErp)
        {
            return Mapper.ToEntities<RoleEntity>(new GeneralFacade().GetStfRoleByCode(userCode, hosCode));
        }

        public DepartmentEntity GetDept(string type, string userCode, string hosCode, bool isErp)
        {
            // Of the staff's departments, ordered by OrderNum and then Name, only the first is
            // returned; a staff without a department gives null.
            return Mapper.ToEntities<DepartmentEntity>(new GeneralFacade().GetStfDeptsByCode(userCode, hosCode)).FirstOrDefault();
        }

        public List<PermResxEntity> GetMenus(string type, string roleId, string hosCode)
        {
            // The role's menus in the unit, ordered by SortNO and then Id, are mapped to entities.
            return Mapper.ToEntities<PermResxEntity>(GetRolePerms(type, roleId, hosCode));
        }

        public void SavePermEntities(string type, IEnumerable perms)
        {
            Mapper.UpdateList(perms);
        }

        public DataTable GetAllRoles(string type, string hosCode)
        {
            return Db.Query("select * from \"Role\" where \"HosCode\" = @p0 order by \"Code\"", hosCode);
        }

        /// <summary>Every menu of the unit.</summary>
        public DataTable GetAllPerms(string type, string hosCode)
        {
            return Db.Query("select * from \"PermResx\" where \"HosCode\" = @p0 order by \"SortNO\", \"Id\"", hosCode);
        }

        /// <summary>The unit's menus a role or a staff ("Role" / "Staff") holds.</summary>
        private static DataTable HeldPerms(string holder, string holderId, string hosCode)
        {
            // Placeholders follow argument order, not their order in the text: holderId is @p0 and
            // hosCode is @p1. Only menus of the given unit are returned, even where the holder
            // links to menus of other units.
            return Db.Query("select p.* from \"PermResx\" p where p.\"HosCode\" = @p1 and p.\"Id\" in (select \"PermResxId\" from \"" +
                holder + "Perm\" where \"" + holder + "Id\" = @p0) order by p.\"SortNO\", p.\"Id\"", holderId, hosCode);
        }

        /// <summary>The unit's menus the role holds.</summary>
        public DataTable GetRolePerms(string type, string roleId, string hosCode)
        {
            return HeldPerms("Role", roleId, hosCode);
        }

        /// <summary>The unit's menus given to the staff itself.</summary>
        public DataTable GetStaffPerms(string type, string staffId, string hosCode)
        {
            return HeldPerms("Staff", staffId, hosCode);
        }

        public DataTable GetStfRoles(string type, string stfId, string hosCode)
        {
            // Roles are matched by staff id and limited to roles of the given unit; the query sets
            // no order, so row order is not fixed.
            return Db.Query("select r.* from \"Role\" r join \"StaffRole\" sr on sr.\"RoleId\" = r.\"Id\" " +
                "where sr.\"StaffId\" = @p0 and r.\"HosCode\" = @p1", stfId, hosCode);
        }

        public DataTable GetStfDepts(string type, string stfId, string hosCode)
        {
            // Like GetStfRoles, this limits the departments to those of the given unit and sets no
            // order.
            return Db.Query("select d.* from \"Department\" d join \"StaffDept\" sd on sd.\"DeptId\" = d.\"Id\" " +
                "where sd.\"StaffId\" = @p0 and d.\"HosCode\" = @p1", stfId, hosCode);
        }
    }
}
