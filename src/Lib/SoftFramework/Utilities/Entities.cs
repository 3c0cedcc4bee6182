/*
 * Declares the data types for staff, departments, roles, permissions, subsystems, settings and
 * unit registration. Except for WebFromSetEntity, each type is a serializable subclass of Entity
 * whose properties store and read their values through the base class's Get and Set, so none of
 * these types declares fields of its own. The Hsp-prefixed types add no members to the types they
 * extend. WebFromSetEntity is a plain class with auto-properties, in the shape MenuManager reads.
 */
using System;
using Prisavia.Ormapping;
using Prisavia.Utilities;

namespace Prisavia.His.Utilities
{
    /// <summary>
    /// BusinessNature is an int, but State is a string here, unlike the int State of StaffEntity,
    /// DepartmentEntity and SubsystemEntity.
    /// </summary>
    [Serializable]
    public class HosCodeEntity : Entity
    {
        public string HosName { get { return Get<string>(); } set { Set(value); } }
        public string Province { get { return Get<string>(); } set { Set(value); } }
        public string City { get { return Get<string>(); } set { Set(value); } }
        public int BusinessNature { get { return Get<int>(); } set { Set(value); } }
        public string State { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Inherits every property of PermResxEntity and adds none.
    /// </summary>
    [Serializable]
    public class HspPermResxEntity : PermResxEntity
    {
    }

    /// <summary>
    /// Inherits every property of StaffEntity and adds none.
    /// </summary>
    [Serializable]
    public class HspStaffEntity : StaffEntity
    {
    }

    /// <summary>
    /// Inherits every property of DepartmentEntity and adds none.
    /// </summary>
    [Serializable]
    public class HspDepartmentEntity : DepartmentEntity
    {
    }

    /// <summary>
    /// Inherits every property of RoleEntity and adds none.
    /// </summary>
    [Serializable]
    public class HspRoleEntity : RoleEntity
    {
    }

}

namespace Prisavia.Utilities
{
    [Serializable]
    public class StaffEntity : Entity
    {
        /// <summary>
        /// Callers must match these types: the codes and names are strings, while State, Sex,
        /// OrderNum and IsHosAdmin are ints.
        /// </summary>
        public string Code { get { return Get<string>(); } set { Set(value); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string Psw { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        public int State { get { return Get<int>(); } set { Set(value); } }
        public int Sex { get { return Get<int>(); } set { Set(value); } }
        public string PYCode { get { return Get<string>(); } set { Set(value); } }
        public string WBCode { get { return Get<string>(); } set { Set(value); } }
        public string CusCode { get { return Get<string>(); } set { Set(value); } }
        public string CusCode2 { get { return Get<string>(); } set { Set(value); } }
        public string StdCode { get { return Get<string>(); } set { Set(value); } }
        public string EmpPosit { get { return Get<string>(); } set { Set(value); } }
        public string EmpTitle { get { return Get<string>(); } set { Set(value); } }
        public string ProfType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// InDate and OutDate are nullable, so a row may carry neither date; test HasValue rather
        /// than comparing with a default date.
        /// </summary>
        public DateTime? InDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? OutDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int OrderNum { get { return Get<int>(); } set { Set(value); } }
        public int IsHosAdmin { get { return Get<int>(); } set { Set(value); } }
        public string Pic { get { return Get<string>(); } set { Set(value); } }
        public string Introduction { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class DepartmentEntity : Entity
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string EName { get { return Get<string>(); } set { Set(value); } }
        public string ShortName { get { return Get<string>(); } set { Set(value); } }
        public string Position { get { return Get<string>(); } set { Set(value); } }
        public string PYCode { get { return Get<string>(); } set { Set(value); } }
        public string WBCode { get { return Get<string>(); } set { Set(value); } }
        public string CusCode { get { return Get<string>(); } set { Set(value); } }
        public string CusCode2 { get { return Get<string>(); } set { Set(value); } }
        public string StdCode { get { return Get<string>(); } set { Set(value); } }
        public string DeptType { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// ParentId is a string, as every id property in this file is.
        /// </summary>
        public string ParentId { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// OrderNum and State are ints, the same types as on StaffEntity.
        /// </summary>
        public int OrderNum { get { return Get<int>(); } set { Set(value); } }
        public int State { get { return Get<int>(); } set { Set(value); } }
        public string Introduction { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class RoleEntity : Entity
    {
        /// <summary>
        /// Four string properties; HosCode is text here, as on every type that carries it.
        /// </summary>
        public string Code { get { return Get<string>(); } set { Set(value); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class PermResxEntity : Entity
    {
        /// <summary>
        /// DesktopIcon, IsDesktop and SortNO share names and types with WebFromSetEntity, whose
        /// IsDesktop MenuManager compares with one fixed string; IsDesktop and IsTabControl are
        /// strings, not bools.
        /// </summary>
        public string Code { get { return Get<string>(); } set { Set(value); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string Parent { get { return Get<string>(); } set { Set(value); } }
        public string SubsysId { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        public string MenuTitle { get { return Get<string>(); } set { Set(value); } }
        public string DesktopIcon { get { return Get<string>(); } set { Set(value); } }
        public string IsDesktop { get { return Get<string>(); } set { Set(value); } }
        public string IsTabControl { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Width and Height are ints, the same types ShowDialogDiv takes for a dialog's size.
        /// </summary>
        public int Width { get { return Get<int>(); } set { Set(value); } }
        public int Height { get { return Get<int>(); } set { Set(value); } }
        public int SortNO { get { return Get<int>(); } set { Set(value); } }
    }

    [Serializable]
    public class StaffDeptEntity : Entity
    {
        /// <summary>
        /// This type and the next three each hold only two id strings that pair one row with
        /// another, and no other data.
        /// </summary>
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public string DeptId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class StaffRoleEntity : Entity
    {
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public string RoleId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class RolePermEntity : Entity
    {
        public string RoleId { get { return Get<string>(); } set { Set(value); } }
        public string PermResxId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class StaffPermEntity : Entity
    {
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public string PermResxId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class SubsystemEntity : Entity
    {
        /// <summary>
        /// Port, IsInstallDomain and State are ints; the other properties, RelativeFloder among
        /// them, are strings.
        /// </summary>
        public string SubsysCode { get { return Get<string>(); } set { Set(value); } }
        public string SubsysName { get { return Get<string>(); } set { Set(value); } }
        public string SubsysType { get { return Get<string>(); } set { Set(value); } }
        public int Port { get { return Get<int>(); } set { Set(value); } }
        public string RelativeFloder { get { return Get<string>(); } set { Set(value); } }
        public string SubsysDetail { get { return Get<string>(); } set { Set(value); } }
        public int IsInstallDomain { get { return Get<int>(); } set { Set(value); } }
        public int State { get { return Get<int>(); } set { Set(value); } }
    }

    [Serializable]
    public class SysConfigEntity : Entity
    {
        /// <summary>
        /// All three are strings, so whoever reads ParameterValue parses any numeric or boolean
        /// setting.
        /// </summary>
        public string ParameterCode { get { return Get<string>(); } set { Set(value); } }
        public string ParameterName { get { return Get<string>(); } set { Set(value); } }
        public string ParameterValue { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class HosRelateEntity : Entity
    {
        public string MainHosId { get { return Get<string>(); } set { Set(value); } }
        public string HosId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class RoleSubsysEntity : Entity
    {
        public string HosCodeId { get { return Get<string>(); } set { Set(value); } }
        public string SubsysId { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class ShortcutToolEntity : Entity
    {
        /// <summary>
        /// OrderNum is an int; this type imposes no form on the Href and Iconcls strings.
        /// </summary>
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string Href { get { return Get<string>(); } set { Set(value); } }
        public string Iconcls { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public int OrderNum { get { return Get<int>(); } set { Set(value); } }
    }

    [Serializable]
    public class UnitRegisterEntity : Entity
    {
        /// <summary>
        /// Every field is text except RegTime and HandleTime; Sex is a string here, unlike the int
        /// Sex of StaffEntity.
        /// </summary>
        public string UnitName { get { return Get<string>(); } set { Set(value); } }
        public string Province { get { return Get<string>(); } set { Set(value); } }
        public string City { get { return Get<string>(); } set { Set(value); } }
        public string ContactName { get { return Get<string>(); } set { Set(value); } }
        public string Sex { get { return Get<string>(); } set { Set(value); } }
        public string Phone { get { return Get<string>(); } set { Set(value); } }
        public string EMail { get { return Get<string>(); } set { Set(value); } }
        public string Message { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// RegTime is a plain DateTime and HandleTime is nullable, so only HandleTime can be null.
        /// </summary>
        public DateTime RegTime { get { return Get<DateTime>(); } set { Set(value); } }
        public string State { get { return Get<string>(); } set { Set(value); } }
        public string ReplyState { get { return Get<string>(); } set { Set(value); } }
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public string StaffName { get { return Get<string>(); } set { Set(value); } }
        public DateTime? HandleTime { get { return Get<DateTime?>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
    }

    [Serializable]
    public class RegEmailInfoEntity : Entity
    {
        /// <summary>
        /// UnitRegisterId is an id string and SendTime a non-nullable DateTime; every other field
        /// is a string.
        /// </summary>
        public string UnitRegisterId { get { return Get<string>(); } set { Set(value); } }
        public string Title { get { return Get<string>(); } set { Set(value); } }
        public string Content { get { return Get<string>(); } set { Set(value); } }
        public string SenderEmail { get { return Get<string>(); } set { Set(value); } }
        public string CopyTo { get { return Get<string>(); } set { Set(value); } }
        public string ServerUrl { get { return Get<string>(); } set { Set(value); } }
        public string HosCode { get { return Get<string>(); } set { Set(value); } }
        public string StaffId { get { return Get<string>(); } set { Set(value); } }
        public string StaffName { get { return Get<string>(); } set { Set(value); } }
        public DateTime SendTime { get { return Get<DateTime>(); } set { Set(value); } }
    }

    [Serializable]
    public class RegHosEntity : Entity
    {
        /// <summary>
        /// Holds only two id strings, UnitRegisterId and HosCodeId, with nothing else per row.
        /// </summary>
        public string UnitRegisterId { get { return Get<string>(); } set { Set(value); } }
        public string HosCodeId { get { return Get<string>(); } set { Set(value); } }
    }

}
namespace Prisavia.Utilities
{
    /// <summary>A menu item as the menu builders read it: Src is the page's url from the site root.</summary>
    [Serializable]
    public class WebFromSetEntity
    {
        /// <summary>
        /// MenuManager finds children and folders by matching Id against other items' ParentId with
        /// ordinal string equality.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Resolved under the application root after leading ~ and / are trimmed; an empty Src
        /// makes the item link to MenuManager's defaultUrl.
        /// </summary>
        public string Src { get; set; }
        /// <summary>
        /// Null and "0" both mark a top-level item.
        /// </summary>
        public string ParentId { get; set; }
        public string DesktopIcon { get; set; }
        /// <summary>
        /// Only the one fixed value MenuManager checks, together with a non-empty Src, puts the
        /// item on the desktop strip, up to desktopCount items.
        /// </summary>
        public string IsDesktop { get; set; }
        /// <summary>
        /// Orders siblings in the menu; items with equal values keep their list order, since
        /// OrderBy is stable.
        /// </summary>
        public int SortNO { get; set; }
    }
}
