using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisavia.His.Utilities;
using Prisavia.Ormapping;
using Prisavia.Utilities;

namespace Prisavia.Common.Domain
{
    /// <summary>Giving menus to the unit of a registration.</summary>
    public class MenuDisFacade
    {
        /// <summary>The unit already made from the registration (no rows when none).</summary>
        public DataTable GetRegInfo(string unitRegisterId)
        {
            return Db.Query("select h.* from \"HosCode\" h join \"RegHos\" r on r.\"HosCodeId\" = h.\"Id\" where r.\"UnitRegisterId\" = @p0",
                unitRegisterId);
        }

        public UnitRegisterEntity GetRegister(string unitRegisterId)
        {
            return Mapper.ById<UnitRegisterEntity>(unitRegisterId);
        }

        /// <summary>The menus of a subsystem in a unit; every menu when both are empty.</summary>
        public List<HspPermResxEntity> GetMenu(string subsysId, string hosCode)
        {
            return new GeneralFacade().GetWebFromSet(null, subsysId, hosCode);
        }

        /// <summary>The menus of the unit made from the registration.</summary>
        public List<HspPermResxEntity> GetRecordSet(string unitRegisterId)
        {
            return Mapper.Select<HspPermResxEntity>("\"HosCode\" in (select \"HosCodeId\" from \"RegHos\" where \"UnitRegisterId\" = @p0) " +
                "order by \"SortNO\", \"Id\"", unitRegisterId);
        }

        /// <summary>Replaces the unit's menus of the subsystem by those of the list, saving the list's unit and link with them.</summary>
        public void UpdateMenu(ArrayList list, string subsysId, string hosCode)
        {
            const string menus = "select \"Id\" from \"PermResx\" where \"SubsysId\" = @p0 and \"HosCode\" = @p1";
            Db.Execute("delete from \"RolePerm\" where \"PermResxId\" in (" + menus + ")", subsysId, hosCode);
            Db.Execute("delete from \"StaffPerm\" where \"PermResxId\" in (" + menus + ")", subsysId, hosCode);
            Db.Execute("delete from \"PermResx\" where \"SubsysId\" = @p0 and \"HosCode\" = @p1", subsysId, hosCode);
            Mapper.UpdateList(list);
        }
    }

    /// <summary>Unit registrations and the mails sent for them.</summary>
    public class UnitRegisterFacade
    {
        public DataTable GetEmailByRegId(string unitRegisterId)
        {
            return Db.Query("select * from \"RegEmailInfo\" where \"UnitRegisterId\" = @p0 order by \"SendTime\"", unitRegisterId);
        }

        /// <summary>Registrations by registration time range, unit name (part), reply state and contact name (part); an empty filter is off.</summary>
        public DataTable QueryRegister(System.DateTime? from, System.DateTime? to, string unitName, string replyState, string contactName)
        {
            var args = new List<object>();
            string where = GeneralFacade.Filter(args, "\"RegTime\" >= @", from, "\"RegTime\" < @", to, "\"UnitName\" like '%' || @ || '%'", unitName,
                "\"ReplyState\"", replyState, "\"ContactName\" like '%' || @ || '%'", contactName);
            return Db.Query("select * from \"UnitRegister\" where true" + where + " order by \"RegTime\" desc", args.ToArray());
        }
    }
}
