using System.Data;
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
    }
}
