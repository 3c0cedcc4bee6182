/*
 * Client-side wrappers that turn permission, role, staff and department lookups into remote
 * requests. Most methods build a new PluginCond with the two fixed constants, a method-name string
 * and named parameters, then hand it to BaseFactory.Invoke typed to the expected result. The
 * shorter overloads forward to the full versions, passing isErp as false or 0 as the leading int.
 * GetAllStaffs and GetAllDepts instead go through BaseProxy.Execute with a lambda. No state is
 * kept between calls beyond the two constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Prisavia.Common.UI;
using Prisavia.Common.Surface;
using Prisavia.Utilities;

namespace WebView
{
    /// <summary>
    /// Each call is built from scratch, so one instance can serve any number of calls in any order.
    /// </summary>
    public class PermissionFacadeProxy:FunctionProxy
    {
        /// <summary>
        /// Copied into the Guid of every PluginCond built here; changing it redirects all of them
        /// at once.
        /// </summary>
        private const string AssemblyGuid = "ebe58669-a515-4c82-95c4-815a1bf84996";
        /// <summary>
        /// Type name set on every request, so all PluginCond-based calls here target the same
        /// remote type.
        /// </summary>
        private const string FacadeName = "Prisavia.Common.Domain.PermissionFacade";

        public List<RoleEntity> GetRoles(string type, string userCode, string hosCode, bool isErp)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            // The method is chosen by this string, not by the C# method name, so renaming the
            // wrapper leaves the request unchanged.
            cond.MethodName = "GetRoles";
            // Parameters are matched by the names given here, so the spelling, including the
            // lowercase "isErp" below, must match what the receiving side reads.
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("UserCode", userCode));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));
            cond.Parameters.Add(new Parameter("isErp",isErp));


            // The result comes back already typed as a role list; any conversion or failure
            // happens inside BaseFactory.Invoke.
            return BaseFactory.Invoke<List<RoleEntity>>(cond);
        }

        public List<RoleEntity> GetRoles(string type, string userCode, string hosCode)
        {
            // Callers without an isErp flag get the false case.
            return GetRoles(type, userCode, hosCode, false);
        }

        /// <summary>
        /// Sends the credentials and returns the matching staff record as produced by the remote
        /// side.
        /// </summary>
        public StaffEntity CheckPsw(string type, string userCode, string passWord, string hosCode, bool isErp)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "CheckPsw";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("UserCode", userCode));
            // The request carries the output of CommonFunction.ShaText, never the password text
            // the caller passed in.
            cond.Parameters.Add(new Parameter("PassWord", CommonFunction.ShaText(passWord)));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));
            cond.Parameters.Add(new Parameter("isErp",isErp));


            return BaseFactory.Invoke<StaffEntity>(cond);
        }

        public StaffEntity CheckPsw(string type, string userCode, string passWord, string hosCode)
        {
            return CheckPsw(type, userCode, passWord, hosCode, false);
        }

        public StaffEntity GetUser(string type, string userCode, string hosCode, bool isErp)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetUser";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("UserCode", userCode));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));
            cond.Parameters.Add(new Parameter("isErp",isErp));


            return BaseFactory.Invoke<StaffEntity>(cond);
        }

        public StaffEntity GetUser(string type, string userCode, string hosCode)
        {
            return GetUser(type, userCode, hosCode, false);
        }

        /// <summary>
        /// Unlike the user-based lookups, this one is keyed by role id and takes no isErp flag.
        /// </summary>
        public List<PermResxEntity> GetMenus(string type, string roleId, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetMenus";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("RoleId", roleId));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<List<PermResxEntity>>(cond);
        }

        public DepartmentEntity GetDept(string type, string userCode, string hosCode, bool isErp)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetDept";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("UserCode", userCode));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));
            cond.Parameters.Add(new Parameter("isErp",isErp));


            return BaseFactory.Invoke<DepartmentEntity>(cond);
        }

        public DepartmentEntity GetDept(string type, string userCode, string hosCode)
        {
            return GetDept(type, userCode, hosCode, false);
        }

        /// <summary>
        /// Sends a whole collection of permission objects in one request; the argument is untyped,
        /// so its element type is not checked here.
        /// </summary>
        public void SavePermEntities(string type, System.Collections.IEnumerable perms)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;
            
            cond.MethodName = "SavePermEntities";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("Perms", perms));
            
            // VoidCallback is only the type argument needed by Invoke; the returned value is
            // discarded.
            BaseFactory.Invoke<VoidCallback>(cond);
        }

        public System.Data.DataTable GetAllRoles(string type,string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetAllRoles";
            cond.Parameters.Add(new Parameter("Type",type));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            // Returns a DataTable rather than entities, so callers bind or read columns by name.
            return BaseFactory.Invoke<DataTable>(cond);
        }

        public System.Data.DataTable GetAllStaffs(string type,string hosCode)
        {
            // Forwards with 0 as rejectState.
            return GetAllStaffs(0,type,hosCode);
        }
        public System.Data.DataTable GetAllStaffs(int rejectState,string type,string hosCode)
        {
            // Unlike the PluginCond methods, the call and its arguments are captured in a lambda
            // run by BaseProxy.Execute, so no method-name string is involved.
            return BaseProxy.Execute(_ => _.GetAllStaffs(rejectState, type, hosCode));
        }

        public System.Data.DataTable GetAllDepts(string type,string hosCode)
        {
            // Forwards with 0 as state.
            return GetAllDepts(0, type, hosCode);
        }
        /// <summary>
        /// The type argument is named typeName here but is passed through exactly like type in the
        /// other methods.
        /// </summary>
        public System.Data.DataTable GetAllDepts(int state,string typeName,string hosCode)
        {
            return BaseProxy.Execute(_ => _.GetAllDepts(state, typeName, hosCode));
        }

        public System.Data.DataTable GetAllPerms(string type, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetAllPerms";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<DataTable>(cond);
        }

        /// <summary>
        /// Keyed by staff id; the parameter is sent as "StfId", while GetStaffPerms sends
        /// "StaffId".
        /// </summary>
        public System.Data.DataTable GetStfRoles(string type, string stfId, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetStfRoles";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("StfId", stfId));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<DataTable>(cond);
        }

        public System.Data.DataTable GetStfDepts(string type, string stfId, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetStfDepts";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("StfId", stfId));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<DataTable>(cond);
        }

        public System.Data.DataTable GetRolePerms(string type, string roleId, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetRolePerms";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("RoleId", roleId));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<DataTable>(cond);
        }

        public System.Data.DataTable GetStaffPerms(string type, string staffId, string hosCode)
        {
            PluginCond cond = new PluginCond();
            cond.Guid = AssemblyGuid;
            cond.TypeName = FacadeName;

            cond.MethodName = "GetStaffPerms";
            cond.Parameters.Add(new Parameter("Type", type));
            cond.Parameters.Add(new Parameter("StaffId", staffId));
            cond.Parameters.Add(new Parameter("HosCode", hosCode));


            return BaseFactory.Invoke<DataTable>(cond);
        }
    }
}
