/*
 * Builds and runs the read queries behind units, staff, subsystems and menus. Most searches share
 * Filter: each collects its non-empty arguments into one args list and appends the returned " and
 * …" text after a leading "true", so the numbered placeholders in the SQL line up with the
 * arguments passed to Db.Query or Mapper.Select. ToWebFromSet serves both the role and the staff
 * menu lookups by naming the link table. The other facades reuse GetWebFromSet and the by-code
 * staff queries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisavia.His.Utilities;
using Prisavia.Ormapping;
using Prisavia.Utilities;

namespace Prisavia.Common.Domain
{
    /// <summary>Queries of units, staff, subsystems and menus.</summary>
    public class GeneralFacade
    {
        /// <summary>"and column = @pN" for each value given (not null, not empty); values go to args.</summary>
        internal static string Filter(List<object> args, params object[] columnValues)
        {
            // Arguments are read as pairs of column text and value, so an odd count fails at the
            // missing value. Each kept value's number is its position in args, so values already
            // in args shift it. With args empty, Filter(args, "\"Id\" like '%' || @ || '%'", "12",
            // "\"Name\"", "", "\"State\"", "1") skips the empty name and yields " and \"Id\" like
            // '%' || @p0 || '%' and \"State\" = @p1".
            string sql = "";
            for (int i = 0; i < columnValues.Length; i += 2)
            {
                object value = columnValues[i + 1];
                // Only null and the empty string are skipped; a non-string value such as 0 is
                // kept, which is why GetSubsysInfo turns state 0 into null.
                if (value == null || value as string == "")
                    continue;
                args.Add(value);
                string column = (string)columnValues[i];
                // A column text holding @ is a whole condition, and every @ in it becomes this
                // value's placeholder; any other text is compared with =.
                sql += column.Contains("@") ? " and " + column.Replace("@", "@p" + (args.Count - 1))
                    : " and " + column + " = @p" + (args.Count - 1);
            }
            return sql;
        }

        public HosCodeEntity GetUnitsById(string id)
        {
            return Mapper.ById<HosCodeEntity>(id);
        }

        public DataTable GetAllHosCode()
        {
            return Db.Query("select \"Id\", \"HosName\" from \"HosCode\" order by \"Id\"");
        }

        public List<HosCodeEntity> GetAllHosCodeList()
        {
            // The rows carry only Id and HosName, so the entities are built from just those two
            // columns.
            return Mapper.ToEntities<HosCodeEntity>(GetAllHosCode());
        }

        /// <summary>Units by code and name (parts of them), business nature and state; an empty filter is off.</summary>
        public DataTable GetUnits(string code, string name, string businessNature, string state)
        {
            var args = new List<object>();
            // The ::text cast lets the business nature be matched with the string argument, while
            // code and name match anywhere within the value.
            string where = Filter(args, "\"Id\" like '%' || @ || '%'", code, "\"HosName\" like '%' || @ || '%'", name,
                "\"BusinessNature\"::text", businessNature, "\"State\"", state);
            return Db.Query("select * from \"HosCode\" where true" + where + " order by \"Id\"", args.ToArray());
        }

        public DataTable GetStaffNameByCode(string code, string hosCode)
        {
            return Db.Query("select \"Name\" from \"Staff\" where \"Code\" = @p0 and \"HosCode\" = @p1", code, hosCode);
        }

        public DataTable GetStfDeptsByCode(string code, string hosCode)
        {
            // Finds the staff by code within the unit, then the departments linked to it, ordered
            // by OrderNum and then Name; PermissionFacade.GetDept takes the first of these.
            return Db.Query("select d.\"Id\", d.\"Code\", d.\"Name\" from \"Department\" d join \"StaffDept\" sd on sd.\"DeptId\" = d.\"Id\" " +
                "join \"Staff\" s on s.\"Id\" = sd.\"StaffId\" where s.\"Code\" = @p0 and s.\"HosCode\" = @p1 order by d.\"OrderNum\", d.\"Name\"",
                code, hosCode);
        }

        public DataTable GetStfRoleByCode(string code, string hosCode)
        {
            return Db.Query("select r.\"Id\", r.\"Code\", r.\"Name\" from \"Role\" r join \"StaffRole\" sr on sr.\"RoleId\" = r.\"Id\" " +
                "join \"Staff\" s on s.\"Id\" = sr.\"StaffId\" where s.\"Code\" = @p0 and s.\"HosCode\" = @p1 order by r.\"Name\"",
                code, hosCode);
        }

        /// <summary>Subsystems by code, name, log-in type and state; a null or empty filter (state 0) is off.</summary>
        public List<SubsystemEntity> GetSubsysInfo(string code, string name, string type, int state)
        {
            var args = new List<object>();
            string where = Filter(args, "\"SubsysCode\" like '%' || @ || '%'", code, "\"SubsysName\" like '%' || @ || '%'", name,
                "\"SubsysType\"", type, "\"State\"", state == 0 ? null : (object)state);
            return Mapper.Select<SubsystemEntity>("true" + where + " order by \"SubsysCode\"", args.ToArray());
        }

        public SubsystemEntity GetSubsysById(string id)
        {
            return Mapper.ById<SubsystemEntity>(id);
        }

        /// <summary>The staff's own shortcut tools in the unit, else the unit's defaults (no staff).</summary>
        public List<ShortcutToolEntity> GetShortcutsWithDefault(string hosCode, string staffId)
        {
            var own = Mapper.Select<ShortcutToolEntity>("\"HosCode\" = @p0 and \"StaffId\" = @p1 order by \"OrderNum\"", hosCode, staffId);
            // The fallback runs only when the staff has no shortcut of its own in the unit. It
            // takes rows whose unit is this one or null and whose staff is null or empty, so
            // defaults without a unit apply to every unit.
            return own.Count > 0 ? own
                : Mapper.Select<ShortcutToolEntity>("coalesce(\"HosCode\", @p0) = @p0 and coalesce(\"StaffId\", '') = '' order by \"OrderNum\"", hosCode);
        }

        /// <summary>The menus of a subsystem in a unit; with a role, only those the role holds.</summary>
        public List<HspPermResxEntity> GetWebFromSet(string roleId, string subsysId, string hosCode)
        {
            var args = new List<object>();
            // With roleId null the subquery condition is dropped and every menu of the subsystem
            // and unit is returned; with all three null, every menu is returned.
            string where = Filter(args, "p.\"SubsysId\"", subsysId, "p.\"HosCode\"", hosCode,
                "p.\"Id\" in (select \"PermResxId\" from \"RolePerm\" where \"RoleId\" = @)", roleId);
            return Mapper.ToEntities<HspPermResxEntity>(Db.Query("select p.* from \"PermResx\" p where true" + where +
                " order by p.\"SortNO\", p.\"Id\"", args.ToArray()));
        }

        private static List<WebFromSetEntity> ToWebFromSet(string holder, string holderId, string subSysId)
        {
            // holderId goes in first so it is @p0 in the subquery, and Filter then numbers the
            // subsystem @p1.
            var args = new List<object> { holderId };
            string where = Filter(args, "p.\"SubsysId\"", subSysId);
            // holder names both the link table and its key column: "Role" gives RolePerm and
            // RoleId, and "Staff" gives StaffPerm and StaffId.
            DataTable table = Db.Query("select p.* from \"PermResx\" p where p.\"Id\" in (select \"PermResxId\" from \"" + holder +
                "Perm\" where \"" + holder + "Id\" = @p0)" + where + " order by p.\"SortNO\", p.\"Id\"", args.ToArray());
            // Menu fields are renamed for the page: Code becomes Src and Parent becomes ParentId.
            return Mapper.ToEntities<PermResxEntity>(table).Select(p => new WebFromSetEntity
            {
                Id = p.Id, Name = p.Name, Src = p.Code, ParentId = p.Parent, DesktopIcon = p.DesktopIcon,
                IsDesktop = p.IsDesktop, SortNO = p.SortNO
            }).ToList();
        }

        /// <summary>The role's menus (in the subsystem, when one is given).</summary>
        public List<WebFromSetEntity> GetWebFromSetByRoleId(string roleId, string subSysId)
        {
            return ToWebFromSet("Role", roleId, subSysId);
        }

        /// <summary>The staff's own menus (in the subsystem, when one is given).</summary>
        public List<WebFromSetEntity> GetWebFromSetByStaffId(string staffId, string subSysId)
        {
            return ToWebFromSet("Staff", staffId, subSysId);
        }

        public bool IsTabControl(string id)
        {
            var menu = Mapper.ById<HspPermResxEntity>(id);
            // A missing menu gives false; otherwise IsTabControl must equal the fixed marker text
            // exactly.
            return menu != null && menu.IsTabControl == "是";
        }

        public HspPermResxEntity GetWebFromSetById(string id)
        {
            return Mapper.ById<HspPermResxEntity>(id);
        }

        public void UpdateList(ArrayList list)
        {
            Mapper.UpdateList(list);
        }
    }
}
