using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisavia.His.Utilities;
using Prisavia.Ormapping;
using Prisavia.Utilities;

namespace Prisavia.Common.Domain
{
    /// <summary>Writes and reads of the console's entities.</summary>
    public class EntityFacade
    {
        private static void Save(Entity entity, ProcessMode mode)
        {
            entity.HitTestClip.ProcessMode = mode;
            Mapper.Save(entity);
        }

        public void AddHspDeptEntity(HspDepartmentEntity entity) { Save(entity, ProcessMode.Insert); }
        public void AddHspRoleEntity(HspRoleEntity entity) { Save(entity, ProcessMode.Insert); }
        public void AddHspStaffEntity(HspStaffEntity entity) { Save(entity, ProcessMode.Insert); }
        public void AddHspPermEntity(HspPermResxEntity entity) { Save(entity, ProcessMode.Insert); }
        public void AddRolePerm(RolePermEntity entity) { Save(entity, ProcessMode.Insert); }
        public void UpdateHspDept(HspDepartmentEntity entity) { Save(entity, ProcessMode.Update); }
        public void UpdateHspRole(HspRoleEntity entity) { Save(entity, ProcessMode.Update); }
        public void UpdateHspStaff(HspStaffEntity entity) { Save(entity, ProcessMode.Update); }
        public void UpdateHspPerm(HspPermResxEntity entity) { Save(entity, ProcessMode.Update); }
        public void UpdateStfDept(StaffDeptEntity entity) { Save(entity, ProcessMode.Update); }
        public void UpdateRolePerm(RolePermEntity entity) { Save(entity, ProcessMode.Update); }
        public void DelHspDept(HspDepartmentEntity entity) { Save(entity, ProcessMode.Delete); }
        public void DelHspRole(HspRoleEntity entity) { Save(entity, ProcessMode.Delete); }
        public void DelHspStaff(HspStaffEntity entity) { Save(entity, ProcessMode.Delete); }
        public void DelStfDept(StaffDeptEntity entity) { Save(entity, ProcessMode.Delete); }
        public void DelStfRole(StaffRoleEntity entity) { Save(entity, ProcessMode.Delete); }
        public void DelRolePerm(RolePermEntity entity) { Save(entity, ProcessMode.Delete); }
        public void AddSubsys(SubsystemEntity entity) { Save(entity, ProcessMode.Insert); }
        public void UpdateSubsys(SubsystemEntity entity) { Save(entity, ProcessMode.Update); }
        public void DelSubsys(SubsystemEntity entity) { Save(entity, ProcessMode.Delete); }

        /// <summary>Deletes the menus of the list and the permissions on the menu.</summary>
        public void DelHspPerm(List<HspPermResxEntity> list, string permId)
        {
            Db.Execute("delete from \"RolePerm\" where \"PermResxId\" = @p0", permId);
            Db.Execute("delete from \"StaffPerm\" where \"PermResxId\" = @p0", permId);
            Mapper.UpdateList(list);
        }

        /// <summary>Replaces the staff of a department by the list (rows of the unit's staff only; super admins' rows are kept).</summary>
        public void DelStfDeptByDeptId(string deptId, string hosCode, List<StaffDeptEntity> list)
        {
            Db.Execute("delete from \"StaffDept\" where \"DeptId\" = @p0 and \"StaffId\" in " +
                "(select \"Id\" from \"Staff\" where \"HosCode\" = @p1 and coalesce(\"State\", 0) <> 101)", deptId, hosCode);
            Mapper.UpdateList(list);
        }

        /// <summary>The departments of a staff.</summary>
        public List<string> GetAdminDeptId(string staffId)
        {
            return Mapper.Select<StaffDeptEntity>("\"StaffId\" = @p0", staffId).Select(sd => sd.DeptId).ToList();
        }

        /// <summary>Replaces the role's permissions in a subsystem of a unit by the list.</summary>
        public void UpdateListRolePerm(string roleId, string sysId, string hosCode, List<RolePermEntity> list)
        {
            Db.Execute("delete from \"RolePerm\" where \"RoleId\" = @p0 and \"PermResxId\" in " +
                "(select \"Id\" from \"PermResx\" where \"SubsysId\" = @p1 and \"HosCode\" = @p2)", roleId, sysId, hosCode);
            Mapper.UpdateList(list);
        }

        /// <summary>Replaces the staff's permissions in a subsystem of a unit by the list.</summary>
        public void UpdateListStaffPerm(string staffId, string sysId, string hosCode, List<StaffPermEntity> list)
        {
            Db.Execute("delete from \"StaffPerm\" where \"StaffId\" = @p0 and \"PermResxId\" in " +
                "(select \"Id\" from \"PermResx\" where \"SubsysId\" = @p1 and \"HosCode\" = @p2)", staffId, sysId, hosCode);
            Mapper.UpdateList(list);
        }

        /// <summary>The unit itself and the units related to it.</summary>
        public List<HosCodeEntity> GetRelateHos(string hosCode)
        {
            return Mapper.Select<HosCodeEntity>("\"Id\" = @p0 or \"Id\" in (select \"HosId\" from \"HosRelate\" where \"MainHosId\" = @p0) " +
                "order by \"Id\" <> @p0, \"Id\"", hosCode);
        }

        /// <summary>The menus of a subsystem in a unit.</summary>
        public List<HspPermResxEntity> GetWebFromSet(string subsysId, string hosCode)
        {
            return new GeneralFacade().GetWebFromSet(null, subsysId, hosCode);
        }

        /// <summary>The subsystems given to the unit.</summary>
        public List<SubsystemEntity> GetSubInfo(string hosCode)
        {
            return Mapper.Select<SubsystemEntity>("\"Id\" in (select \"SubsysId\" from \"RoleSubsys\" where \"HosCodeId\" = @p0) " +
                "order by \"SubsysCode\"", hosCode);
        }

        /// <summary>The settings with that code; every setting when the code is null.</summary>
        public List<SysConfigEntity> GetSysConfig(string code)
        {
            return code == null ? Mapper.Select<SysConfigEntity>("true order by \"Id\"")
                : Mapper.Select<SysConfigEntity>("\"ParameterCode\" = @p0 order by \"Id\"", code);
        }

        /// <summary>Relations by main and related unit name (parts of them) and by their ids; an empty filter is off.</summary>
        public DataTable GetHosRelate(string mainHosName, string hosName, string mainHosId, string hosId)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "m.\"HosName\" like '%' || @ || '%'", mainHosName,
                "h.\"HosName\" like '%' || @ || '%'", hosName, "r.\"MainHosId\"", mainHosId, "r.\"HosId\"", hosId);
            return Db.Query("select r.\"Id\", r.\"MainHosId\", m.\"HosName\" as \"MainHosName\", r.\"HosId\", h.\"HosName\" " +
                "from \"HosRelate\" r join \"HosCode\" m on m.\"Id\" = r.\"MainHosId\" join \"HosCode\" h on h.\"Id\" = r.\"HosId\" " +
                "where true" + where + " order by r.\"MainHosId\", r.\"HosId\"", args.ToArray());
        }

        /// <summary>Replaces the relations of a main unit by the list.</summary>
        public void UpdateHosRelate(List<HosRelateEntity> list, string mainHosId)
        {
            Db.Execute("delete from \"HosRelate\" where \"MainHosId\" = @p0", mainHosId);
            Mapper.UpdateList(list);
        }

        /// <summary>The department rows of a staff (in a department, when one is given).</summary>
        public List<StaffDeptEntity> GetStaffDept(string staffId, string deptId)
        {
            var args = new List<object>();
            return Mapper.Select<StaffDeptEntity>("true" + GeneralFacade.Filter(args, "\"StaffId\"", staffId, "\"DeptId\"", deptId), args.ToArray());
        }

        /// <summary>The role rows of a staff (in a role, when one is given).</summary>
        public List<StaffRoleEntity> GetStaffRole(string staffId, string roleId)
        {
            var args = new List<object>();
            return Mapper.Select<StaffRoleEntity>("true" + GeneralFacade.Filter(args, "\"StaffId\"", staffId, "\"RoleId\"", roleId), args.ToArray());
        }

        /// <summary>How many menus the subsystem has.</summary>
        public int GetPermListBySysId(string subsysId)
        {
            return System.Convert.ToInt32(Db.Scalar("select count(*) from \"PermResx\" where \"SubsysId\" = @p0", subsysId));
        }

        /// <summary>Subsystems of units by unit id, unit name (part), subsystem id and subsystem name (part); an empty filter is off.</summary>
        public DataTable GetRoleSubInfo(Dictionary<string, string> filter)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "r.\"HosCodeId\"", filter["HosCodeId"], "h.\"HosName\" like '%' || @ || '%'",
                filter["HosName"], "r.\"SubsysId\"", filter["SubsysId"], "s.\"SubsysName\" like '%' || @ || '%'", filter["SubsysNm"]);
            return Db.Query("select r.\"Id\", r.\"HosCodeId\", h.\"HosName\", r.\"SubsysId\", s.\"SubsysName\" from \"RoleSubsys\" r " +
                "join \"HosCode\" h on h.\"Id\" = r.\"HosCodeId\" join \"Subsystem\" s on s.\"Id\" = r.\"SubsysId\" where true" + where +
                " order by r.\"HosCodeId\", s.\"SubsysCode\"", args.ToArray());
        }

        /// <summary>Replaces the subsystems of a unit by the list.</summary>
        public void UpdateRoleSub(List<RoleSubsysEntity> list, string hosCode)
        {
            Db.Execute("delete from \"RoleSubsys\" where \"HosCodeId\" = @p0", hosCode);
            Mapper.UpdateList(list);
        }

        /// <summary>Every staff of the unit but those in the rejected state.</summary>
        public DataTable GetAllStaffs(int rejectState, string type, string hosCode)
        {
            return Db.Query("select * from \"Staff\" where \"HosCode\" = @p0 and coalesce(\"State\", 0) <> @p1 " +
                "order by \"OrderNum\", \"Name\"", hosCode, rejectState);
        }

        /// <summary>The departments of the unit, in that state when one is given.</summary>
        public DataTable GetAllDepts(int state, string typeName, string hosCode)
        {
            return Db.Query("select * from \"Department\" where \"HosCode\" = @p0 and (@p1 = 0 or \"State\" = @p1) " +
                "order by \"OrderNum\", \"Name\"", hosCode, state);
        }
    }
}
