using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisavia.Ormapping;
using Prisavia.Utilities;
using Prisavia.Common.Domain;
using Prisavia.His.Utilities;

namespace Prisavia.Common.UI
{
    /// <summary>The pages' calls of GeneralFacade.</summary>
    public class GeneralFacadeProxy : FunctionProxy
    {
        public HosCodeEntity GetUnitsById(string id)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetUnitsById(id));
        }

        public DataTable GetAllHosCode()
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetAllHosCode());
        }

        public DataTable GetUnits(string code, string name, string businessNature)
        {
            // An empty state is passed on.
            return GetUnits(code, name, businessNature, "");
        }

        public DataTable GetUnits(string code, string name, string businessNature, string state)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetUnits(code, name, businessNature, state));
        }

        public DataTable GetStaffNameByCode(string code, string hosCode)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetStaffNameByCode(code, hosCode));
        }

        public DataTable GetStfDeptsByCode(string code, string hosCode)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetStfDeptsByCode(code, hosCode));
        }

        public DataTable GetStfRoleByCode(string code, string hosCode)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetStfRoleByCode(code, hosCode));
        }
    
        /// <summary>Subsystems by code and name (parts of them) and state; an empty filter is off.</summary>
        public List<SubsystemEntity> GetSubsysInfo(string code, string name, string state)
        {
            // An empty state becomes 0. A non-numeric one throws FormatException.
            return BaseProxy.Execute(_ => new GeneralFacade().GetSubsysInfo(code, name, null, string.IsNullOrEmpty(state) ? 0 : int.Parse(state)));
        }

        public DataTable GetAllSubSystem()
        {
            return BaseProxy.Execute(_ => Db.Query("select * from \"Subsystem\" order by \"SubsysCode\""));
        }

        public SubsystemEntity GetSubsysById(string id)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetSubsysById(id));
        }

        /// <summary>Whether no other subsystem than the one with that id uses the code.</summary>
        public bool IsUnique(string id, string code)
        {
            // A null id becomes "", since "Id" <> NULL is never true and would match no row.
            return BaseProxy.Execute(_ => Mapper.Select<SubsystemEntity>("\"SubsysCode\" = @p0 and \"Id\" <> @p1", code, id ?? "").Count == 0);
        }
    
        /// <summary>
        /// Menus of a unit by subsystem, name (part) and parent name (part; "null" = top level); an empty filter is off.
        /// </summary>
        public DataTable QueryPerm(string subsysId, string name, string parentName, string hosCode)
        {
            var args = new List<object>();
            // Filters are appended after "where true", so each can start with "and" without
            // tracking the first condition.
            string where = GeneralFacade.Filter(args, "p.\"SubsysId\"", subsysId, "p.\"Name\" like '%' || @ || '%'", name,
                "p.\"HosCode\"", hosCode);
            // The literal "null" selects top-level menus (Parent '0') instead of searching parent
            // names.
            if (parentName == "null")
                where += " and p.\"Parent\" = '0'";
            else
                where += GeneralFacade.Filter(args, "f.\"Name\" like '%' || @ || '%'", parentName);
            // Left joins keep menus without a parent or subsystem, with null PName or SubsysName.
            return BaseProxy.Execute(_ => Db.Query("select p.*, f.\"Name\" as \"PName\", s.\"SubsysName\" from \"PermResx\" p " +
                "left join \"PermResx\" f on f.\"Id\" = p.\"Parent\" left join \"Subsystem\" s on s.\"Id\" = p.\"SubsysId\" where true" +
                where + " order by p.\"SubsysId\", p.\"SortNO\", p.\"Id\"", args.ToArray()));
        }
    
        private DataTable Query(string sql, params object[] args)
        {
            return BaseProxy.Execute(_ => Db.Query(sql, args));
        }

        /// <summary>
        /// Staff of a unit by code and name (parts of them) and entry / leaving date ranges (DateTime.MinValue = open);
        /// SState is the staff's state.
        /// </summary>
        public DataTable GetStaff(Dictionary<string, object> parm)
        {
            var args = new List<object>();
            // DateTime.MinValue turns into null, so that bound is dropped. Each date entry must be
            // a DateTime, or the cast throws. A missing key throws KeyNotFoundException.
            System.Func<string, object> date = key => (System.DateTime)parm[key] == System.DateTime.MinValue ? null : parm[key];
            string where = GeneralFacade.Filter(args, "\"Code\" like '%' || @ || '%'", parm["Code"], "\"Name\" like '%' || @ || '%'", parm["Name"],
                "\"InDate\" >= @", date("InDate"), "\"InDate\" <= @", date("InDate1"), "\"OutDate\" >= @", date("OutDate"),
                "\"OutDate\" <= @", date("OutDate1"), "\"HosCode\"", parm["Unit"]);
            // State appears twice, as State and as SState.
            return Query("select *, \"State\" as \"SState\" from \"Staff\" where true" + where, args.ToArray());
        }

        public HspStaffEntity GetStaffById(string id)
        {
            return BaseProxy.Execute(_ => Mapper.ById<HspStaffEntity>(id));
        }

        /// <summary>Other staff of the unit with the code (the staff's own old code left out).</summary>
        public List<HspStaffEntity> GetStaffByCode(string code, string oldCode, string hosCode)
        {
            // A null oldCode becomes "", since "Code" <> NULL would match no row.
            return BaseProxy.Execute(_ => Mapper.Select<HspStaffEntity>("\"Code\" = @p0 and \"Code\" <> @p1 and \"HosCode\" = @p2",
                code, oldCode ?? "", hosCode));
        }

        /// <summary>The super admins (State 101) of the unit.</summary>
        public List<HspStaffEntity> GetStaffByState(string hosCode)
        {
            return BaseProxy.Execute(_ => Mapper.Select<HspStaffEntity>("\"State\" = 101 and \"HosCode\" = @p0", hosCode));
        }

        public List<StaffDeptEntity> GetAllStfDept()
        {
            // A null where selects every row.
            return BaseProxy.Execute(_ => Mapper.Select<StaffDeptEntity>(null));
        }

        /// <summary>The staff of a department, whatever their state.</summary>
        public DataTable GetStaffByDeptId(string deptId, string hosCode)
        {
            // -1 is passed as the rejected state, so no staff is filtered out.
            return GetStaffByDeptId(-1, deptId, hosCode);
        }

        /// <summary>The staff of a department but those in the rejected state (no staff is in state -1).</summary>
        public DataTable GetStaffByDeptId(int rejectState, string deptId, string hosCode)
        {
            // coalesce makes a null State count as 0, so such staff are compared and not dropped
            // by <>.
            return Query("select s.* from \"Staff\" s join \"StaffDept\" sd on sd.\"StaffId\" = s.\"Id\" where sd.\"DeptId\" = @p0 " +
                "and s.\"HosCode\" = @p1 and coalesce(s.\"State\", 0) <> @p2 order by s.\"OrderNum\", s.\"Name\"", deptId, hosCode, rejectState);
        }

        /// <summary>Staff / department rows of a unit by staff name (part) and department.</summary>
        public DataTable QueryStfDept(string staffName, string deptId, string hosCode)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "s.\"Name\" like '%' || @ || '%'", staffName, "sd.\"DeptId\"", deptId, "s.\"HosCode\"", hosCode);
            return Query("select sd.\"Id\", s.\"Code\", s.\"Name\", d.\"Name\" as \"DeptName\", s.\"State\" from \"StaffDept\" sd " +
                "join \"Staff\" s on s.\"Id\" = sd.\"StaffId\" join \"Department\" d on d.\"Id\" = sd.\"DeptId\" where true" + where +
                " order by d.\"OrderNum\", s.\"OrderNum\", s.\"Name\"", args.ToArray());
        }

        /// <summary>The state of the staff of a staff / department row.</summary>
        public string GetStateBySDId(string id)
        {
            // A missing row (null) or a null State (DBNull) gives "".
            return System.Convert.ToString(BaseProxy.Execute(_ => Db.Scalar("select s.\"State\" from \"Staff\" s join \"StaffDept\" sd " +
                "on sd.\"StaffId\" = s.\"Id\" where sd.\"Id\" = @p0", id)));
        }

        /// <summary>Departments of a unit by code and name (parts of them).</summary>
        public DataTable QueryDept(string code, string name, string hosCode)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "d.\"Code\" like '%' || @ || '%'", code, "d.\"Name\" like '%' || @ || '%'", name,
                "d.\"HosCode\"", hosCode);
            return Query("select d.*, p.\"Name\" as \"ParentName\" from \"Department\" d left join \"Department\" p on p.\"Id\" = d.\"ParentId\" " +
                "where true" + where, args.ToArray());
        }

        public HspDepartmentEntity GetDeptById(string id)
        {
            return BaseProxy.Execute(_ => Mapper.ById<HspDepartmentEntity>(id));
        }
    
        /// <summary>Roles of a unit by code and name (parts of them).</summary>
        public DataTable QueryRole(Dictionary<string, string> filter)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "\"Code\" like '%' || @ || '%'", filter["Code"], "\"Name\" like '%' || @ || '%'", filter["Name"],
                "\"HosCode\"", filter["HosCode"]);
            return Query("select * from \"Role\" where true" + where + " order by \"Code\"", args.ToArray());
        }

        public HspRoleEntity GetRoleById(string id)
        {
            return BaseProxy.Execute(_ => Mapper.ById<HspRoleEntity>(id));
        }

        public List<StaffRoleEntity> GetAllStfRole()
        {
            return BaseProxy.Execute(_ => Mapper.Select<StaffRoleEntity>(null));
        }

        /// <summary>The staff / role rows of a role.</summary>
        public DataTable GetStfRoleByRoleId(string roleId)
        {
            return Query("select * from \"StaffRole\" where \"RoleId\" = @p0", roleId);
        }

        /// <summary>Staff / role rows of a unit by staff name (part) and role.</summary>
        public DataTable QueryStfRole(string staffName, string roleId, string hosCode)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "s.\"Name\" like '%' || @ || '%'", staffName, "sr.\"RoleId\"", roleId, "s.\"HosCode\"", hosCode);
            return Query("select sr.\"Id\", s.\"Code\", s.\"Name\", r.\"Name\" as \"RoleName\", s.\"State\" from \"StaffRole\" sr " +
                "join \"Staff\" s on s.\"Id\" = sr.\"StaffId\" join \"Role\" r on r.\"Id\" = sr.\"RoleId\" where true" + where +
                " order by r.\"Code\", s.\"OrderNum\", s.\"Name\"", args.ToArray());
        }

        /// <summary>The state of the staff of a staff / role row.</summary>
        public string GetStateBySRId(string id)
        {
            return System.Convert.ToString(BaseProxy.Execute(_ => Db.Scalar("select s.\"State\" from \"Staff\" s join \"StaffRole\" sr " +
                "on sr.\"StaffId\" = s.\"Id\" where sr.\"Id\" = @p0", id)));
        }

        /// <summary>Every staff of the unit but those in the rejected state.</summary>
        public DataTable GetAllStaff(int rejectState, string hosCode)
        {
            return BaseProxy.Execute(f => f.GetAllStaffs(rejectState, null, hosCode));
        }

        /// <summary>The staff of the unit in the role and the department (any department when none is given).</summary>
        public DataTable GetStfRoleByRoleDept(string roleId, string deptId, string hosCode)
        {
            // roleId and hosCode go in first as @p0 and @p1, which the query names directly. The
            // department filter's argument follows them.
            var args = new List<object> { roleId, hosCode };
            string where = GeneralFacade.Filter(args, "s.\"Id\" in (select \"StaffId\" from \"StaffDept\" where \"DeptId\" = @)", deptId);
            return Query("select s.* from \"Staff\" s where s.\"HosCode\" = @p1 and s.\"Id\" in (select \"StaffId\" from \"StaffRole\" where \"RoleId\" = @p0)" +
                where + " order by s.\"OrderNum\", s.\"Name\"", args.ToArray());
        }

        /// <summary>The staff of the unit in the role.</summary>
        public DataTable GetAllStfRoleByRoleDept(string roleId, string hosCode)
        {
            // A null department means any department.
            return GetStfRoleByRoleDept(roleId, null, hosCode);
        }

        /// <summary>The roles of a staff.</summary>
        public List<string> GetAdminRoleId(string staffId)
        {
            return BaseProxy.Execute(_ => Mapper.Select<StaffRoleEntity>("\"StaffId\" = @p0", staffId).Select(sr => sr.RoleId).ToList());
        }

        /// <summary>
        /// Replaces the staff of a role (of the unit's staff, in the department when one is given) by the list srList;
        /// super admins' rows are kept.
        /// </summary>
        public void DelStfRoleByRoleDept(Dictionary<string, object> para)
        {
            string deptId = para["DeptId"] as string;
            BaseProxy.Execute(() =>
            {
                // Staff in state 101 keep their rows. A null deptId becomes "", which makes @p2 =
                // '' true for all departments.
                Db.Execute("delete from \"StaffRole\" where \"RoleId\" = @p0 and \"StaffId\" in (select \"Id\" from \"Staff\" " +
                    "where \"HosCode\" = @p1 and coalesce(\"State\", 0) <> 101) and (@p2 = '' or \"StaffId\" in " +
                    "(select \"StaffId\" from \"StaffDept\" where \"DeptId\" = @p2))", para["RoleId"], para["HosCode"], deptId ?? "");
                // The new rows are saved by their ProcessMode. The entry must be a
                // List<StaffRoleEntity>, or the cast throws.
                Mapper.UpdateList((List<StaffRoleEntity>)para["srList"]);
            });
        }

        /// <summary>The menus the role holds.</summary>
        public List<HspPermResxEntity> GetPermByRoleId(string roleId)
        {
            // Null subsystem and unit are passed with the role id.
            return BaseProxy.Execute(_ => new GeneralFacade().GetWebFromSet(roleId, null, null));
        }

        /// <summary>The menus of a subsystem in a unit.</summary>
        public DataTable GetPermBySubsysId(string subsysId, string hosCode)
        {
            // Ordered by SortNO, then Id.
            return Query("select * from \"PermResx\" where \"SubsysId\" = @p0 and \"HosCode\" = @p1 order by \"SortNO\", \"Id\"", subsysId, hosCode);
        }

        /// <summary>The menus of a subsystem in a unit that the role holds.</summary>
        public List<HspPermResxEntity> GetPermByRoleIdAndSysId(string roleId, string subsysId, string hosCode)
        {
            return BaseProxy.Execute(_ => new GeneralFacade().GetWebFromSet(roleId, subsysId, hosCode));
        }
    }
}
