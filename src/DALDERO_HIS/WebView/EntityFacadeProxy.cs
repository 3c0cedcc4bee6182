/*
 * Gives the web layer one method per entity operation on the domain facade named in FacadeName, so
 * callers never build requests themselves. Most single-entity add, update and delete calls pack a
 * PluginCond and hand it to BaseFactory.Invoke. That PluginCond carries the assembly GUID, the
 * facade type name, the target method name as a string, and the entity under the parameter name
 * "Entity". Calls taking lists or several arguments, the subsystem calls and the queries instead
 * give BaseProxy.Execute a lambda that creates a new EntityFacade and calls the method directly.
 * Bulk saves go through BaseProxy.UpdateList, and the class declares no fields besides its two
 * constants.
 */
using Prisavia.Common.Surface;
using Prisavia.His.Utilities;
using Prisavia.Utilities;
using System.Collections.Generic;
using System.Linq.Expressions;
namespace WebView
{
    /// <summary>
    /// Derives from FunctionProxy, whose BaseProxy member supplies the Execute and UpdateList calls
    /// used by the lambda-based and batch methods below.
    /// </summary>
    public class EntityFacadeProxy : Prisavia.Common.UI.FunctionProxy
    {
        //assembly guid
        private const string AssemblyGuid = "ebe58669-a515-4c82-95c4-815a1bf84996";
        //Type name
        private const string FacadeName = "Prisavia.Common.Domain.EntityFacade";

        /// <summary>
        /// 添加科室信息
        /// </summary>
        /// <param name="hspDepartmentEntity"></param>
        public void AddHspDeptEntity(HspDepartmentEntity hspDepartmentEntity)
        {
            // The request is built field by field for each call; MethodName is a plain string, so
            // a renamed facade method is not caught by the compiler here.
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "AddHspDeptEntity";

            // The entity travels under the key "Entity", the same key every PluginCond in this
            // class uses whatever the entity type.
            cond.Parameters.Add(new Parameter("Entity", hspDepartmentEntity));

            // Nothing is returned to the caller; the method is void whatever Invoke does with the
            // request.
            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 添加角色信息
        /// </summary>
        /// <param name="hspRoleEntity"></param>
        public void AddHspRoleEntity(HspRoleEntity hspRoleEntity)
        {
            // Same four-step request as AddHspDeptEntity; only MethodName and the entity type
            // change.
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "AddHspRoleEntity";
            cond.Parameters.Add(new Parameter("Entity", hspRoleEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 添加职员信息
        /// </summary>
        /// <param name="hspStaffEntity"></param>
        public void AddHspStaffEntity(HspStaffEntity hspStaffEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "AddHspStaffEntity";
            cond.Parameters.Add(new Parameter("Entity", hspStaffEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 添加权限信息
        /// </summary>
        /// <param name="hspPermResxEntity"></param>
        public void AddHspPermEntity(HspPermResxEntity hspPermResxEntity)
        {
            // The string AddHspPermEntity is written out by hand and is not derived from the
            // HspPermResxEntity type name, so the two can differ.
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "AddHspPermEntity";
            cond.Parameters.Add(new Parameter("Entity", hspPermResxEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 添加角色权限
        /// </summary>
        /// <param name="rolePermEntity"></param>
        public void AddRolePerm(RolePermEntity rolePermEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "AddRolePerm";
            
            // The lone parameter is the whole RolePermEntity; any role or permission ids ride
            // inside it rather than as separate parameters.
            cond.Parameters.Add(new Parameter("Entity", rolePermEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改科室
        /// </summary>
        /// <param name="hspDepartmentEntity"></param>
        public void UpdateHspDept(HspDepartmentEntity hspDepartmentEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateHspDept";

            cond.Parameters.Add(new Parameter("Entity", hspDepartmentEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="hspRoleEntity"></param>
        public void UpdateHspRole(HspRoleEntity hspRoleEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateHspRole";
            cond.Parameters.Add(new Parameter("Entity", hspRoleEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改职员
        /// </summary>
        /// <param name="hspStaffEntity"></param>
        public void UpdateHspStaff(HspStaffEntity hspStaffEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateHspStaff";
            cond.Parameters.Add(new Parameter("Entity", hspStaffEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改权限
        /// </summary>
        /// <param name="hspPermResxEntity"></param>
        public void UpdateHspPerm(HspPermResxEntity hspPermResxEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateHspPerm";
            cond.Parameters.Add(new Parameter("Entity", hspPermResxEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改职员科室
        /// </summary>
        /// <param name="stfDeptEntity"></param>
        public void UpdateStfDept(StaffDeptEntity stfDeptEntity)
        {
            // Staff-department link updates follow the same string-named PluginCond route; there
            // is no add counterpart for StaffDeptEntity in this class.
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateStfDept";

            cond.Parameters.Add(new Parameter("Entity", stfDeptEntity));
            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 修改角色权限信息
        /// </summary>
        /// <param name="rolePermEntity"></param>
        public void UpdateRolePerm(RolePermEntity rolePermEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "UpdateRolePerm";
            cond.Parameters.Add(new Parameter("Entity", rolePermEntity));


            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 删除科室
        /// </summary>
        /// <param name="hspDepartmentEntity"></param>
        public void DelHspDept(HspDepartmentEntity hspDepartmentEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelHspDept";

            cond.Parameters.Add(new Parameter("Entity", hspDepartmentEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="hspRoleEntity"></param>
        public void DelHspRole(HspRoleEntity hspRoleEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelHspRole";

            cond.Parameters.Add(new Parameter("Entity", hspRoleEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 删除职员
        /// </summary>
        /// <param name="hspStaffEntity"></param>
        public void DelHspStaff(HspStaffEntity hspStaffEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelHspStaff";

            cond.Parameters.Add(new Parameter("Entity", hspStaffEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 删除权限信息
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="permId"></param>
        public void DelHspPerm(List<HspPermResxEntity> _list, string permId)
        {
            // Passes both arguments straight to a new EntityFacade inside the lambda given to
            // BaseProxy.Execute, so this call is checked by the compiler, unlike the string-named
            // PluginCond calls.
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().DelHspPerm(_list, permId));
        }

        /// <summary>
        /// 删除职员科室信息
        /// </summary>
        /// <param name="stfDeptEntity"></param>
        public void DelStfDept(StaffDeptEntity stfDeptEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelStfDept";

            cond.Parameters.Add(new Parameter("Entity", stfDeptEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 根据科室ID删除
        /// </summary>
        /// <param name="deptId"></param>
        /// <param name="hosCode"></param>
        /// <param name="_list"></param>
        public void DelStfDeptByDeptId(string deptId, string hosCode, List<StaffDeptEntity> _list)
        {
            // deptId, hosCode and the list are all captured by the lambda and reach the facade in
            // the same order as this method's parameters.
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().DelStfDeptByDeptId(deptId, hosCode, _list));
        }


        /// <summary>
        /// 获取上级科室id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<string> GetAdminDeptId(string id)
        {
            // The Execute<T> overload hands the lambda an argument that it ignores through the
            // discard _, and the facade's list becomes this method's result.
            return base.BaseProxy.Execute<List<string>>(_ => new Prisavia.Common.Domain.EntityFacade().GetAdminDeptId(id));
        }

        /// <summary>
        /// 删除职员角色信息
        /// </summary>
        /// <param name="stfRoleEntity"></param>
        public void DelStfRole(StaffRoleEntity stfRoleEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelStfRole";

            cond.Parameters.Add(new Parameter("Entity", stfRoleEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 删除角色权限
        /// </summary>
        /// <param name="rolePermEntity"></param>
        public void DelRolePerm(RolePermEntity rolePermEntity)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            cond.MethodName = "DelRolePerm";

            cond.Parameters.Add(new Parameter("Entity", rolePermEntity));

            BaseFactory.Invoke(cond);
        }

        /// <summary>
        /// 更新角色权限
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="sysId"></param>
        /// <param name="hosCode"></param>
        /// <param name="_list"></param>
        public void UpdateListRolePerm(string roleId, string sysId, string hosCode, List<RolePermEntity> _list)
        {
            // Takes the whole set of role permissions for one roleId, sysId and hosCode in a
            // single call, alongside the per-entity AddRolePerm, UpdateRolePerm and DelRolePerm
            // above.
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().UpdateListRolePerm(roleId, sysId, hosCode, _list));
        }

        /// <summary>
        /// 更新人员权限
        /// </summary>
        /// <param name="staffId"></param>
        /// <param name="sysId"></param>
        /// <param name="hosCode"></param>
        /// <param name="_list"></param>
        public void UpdateListStaffPerm(string staffId, string sysId, string hosCode, List<StaffPermEntity> _list)
        {
            // Staff counterpart of UpdateListRolePerm, keyed by staffId; this class has no
            // single-entity staff-permission methods.
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().UpdateListStaffPerm(staffId, sysId, hosCode, _list));
        }

        /// <summary>
        /// 维护医院信息
        /// </summary>
        /// <param name="unit"></param>
        public void UpdateUnits(HosCodeEntity unit)
        {
            // Wraps the one entity in a one-element object array so it goes through the same
            // BaseProxy.UpdateList batch path as UpdateList below, not through the facade.
            base.BaseProxy.UpdateList(new object[]
			{
				unit
			});
        }

        /// <summary>
        /// 删除子系统  
        /// </summary>
        /// <param name="sys"></param>
        public void DelSubsys(SubsystemEntity sys)
        {
            // The subsystem add, update and delete methods each take one entity yet use Execute
            // with a direct facade call, so they never go through BaseFactory.Invoke.
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().DelSubsys(sys));
        }

        /// <summary>
        /// 添加子系统  
        /// </summary>
        /// <param name="sys"></param>
        public void AddSubsys(SubsystemEntity sys)
        {
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().AddSubsys(sys));
        }

        /// <summary>
        /// 修改子系统  
        /// </summary>
        /// <param name="sys"></param>
        public void UpdateSubsys(SubsystemEntity sys)
        {
            base.BaseProxy.Execute(() => new Prisavia.Common.Domain.EntityFacade().UpdateSubsys(sys));
        }

        /// <summary>
        /// 获取本单位及关联单位
        /// </summary>
        /// <param name="hosCode"></param>
        /// <returns></returns>
        public List<HosCodeEntity> GetRelateHos(string hosCode)
        {
            // Returns whatever list the facade gives for hosCode; this proxy adds no filtering,
            // caching or null check of its own.
            return base.BaseProxy.Execute<List<HosCodeEntity>>(_ => new Prisavia.Common.Domain.EntityFacade().GetRelateHos(hosCode));
        }

        /// <summary>
        /// 获取单位的子系统
        /// </summary>
        /// <param name="hosCode"></param>
        /// <returns></returns>
        public List<SubsystemEntity> GetSubInfo(string hosCode)
        {
            // hosCode is passed through unchanged; an empty or null code reaches the facade as is.
            return base.BaseProxy.Execute<List<SubsystemEntity>>(_ => new Prisavia.Common.Domain.EntityFacade().GetSubInfo(hosCode));
        }

        /// <summary>
        /// 获取系统配置
        /// </summary>
        /// <returns></returns>
        public List<SysConfigEntity> GetSysConfig()
        {
            // Always passes null as the facade's only argument, so callers of this proxy have no
            // way to supply a value for it.
            return base.BaseProxy.Execute<List<SysConfigEntity>>(_ => new Prisavia.Common.Domain.EntityFacade().GetSysConfig(null));
        }

        /// <summary>
        /// 批量操作实体
        /// </summary>
        /// <param name="enumerable"></param>
        public void UpdateList(System.Collections.IEnumerable enumerable)
        {
            // Hands the sequence straight to BaseProxy.UpdateList; because the parameter is the
            // non-generic IEnumerable, the compiler accepts a sequence that mixes entity types.
            base.BaseProxy.UpdateList(enumerable);

        }
    }
}
