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
            return BaseProxy.Execute(_ => Mapper.Select<SubsystemEntity>("\"SubsysCode\" = @p0 and \"Id\" <> @p1", code, id ?? "").Count == 0);
        }
    
        /// <summary>
        /// Menus of a unit by subsystem, name (part) and parent name (part; "null" = top level); an empty filter is off.
        /// </summary>
        public DataTable QueryPerm(string subsysId, string name, string parentName, string hosCode)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "p.\"SubsysId\"", subsysId, "p.\"Name\" like '%' || @ || '%'", name,
                "p.\"HosCode\"", hosCode);
            if (parentName == "null")
                where += " and p.\"Parent\" = '0'";
            else
                where += GeneralFacade.Filter(args, "f.\"Name\" like '%' || @ || '%'", parentName);
            return BaseProxy.Execute(_ => Db.Query("select p.*, f.\"Name\" as \"PName\", s.\"SubsysName\" from \"PermResx\" p " +
                "left join \"PermResx\" f on f.\"Id\" = p.\"Parent\" left join \"Subsystem\" s on s.\"Id\" = p.\"SubsysId\" where true" +
                where + " order by p.\"SubsysId\", p.\"SortNO\", p.\"Id\"", args.ToArray()));
        }
    }
}
