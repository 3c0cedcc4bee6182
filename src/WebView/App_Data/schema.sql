-- WebView schema: one table per entity (class name less "Entity"), a column per property, text key Id.
create sequence entity_id start 1000;

create table "HosCode" (
  "Id" text primary key,
  "HosName" text,
  "Province" text,
  "City" text,
  "BusinessNature" integer,
  "State" text
);

create table "Staff" (
  "Id" text primary key,
  "Code" text,
  "Name" text,
  "Psw" text,
  "HosCode" text,
  "State" integer,
  "Sex" integer,
  "PYCode" text,
  "WBCode" text,
  "CusCode" text,
  "CusCode2" text,
  "StdCode" text,
  "EmpPosit" text,
  "EmpTitle" text,
  "ProfType" text,
  "InDate" timestamp,
  "OutDate" timestamp,
  "OrderNum" integer,
  "IsHosAdmin" integer,
  "Pic" text,
  "Introduction" text
);

create table "Department" (
  "Id" text primary key,
  "Code" text,
  "Name" text,
  "EName" text,
  "ShortName" text,
  "Position" text,
  "PYCode" text,
  "WBCode" text,
  "CusCode" text,
  "CusCode2" text,
  "StdCode" text,
  "DeptType" text,
  "HosCode" text,
  "ParentId" text,
  "OrderNum" integer,
  "State" integer,
  "Introduction" text
);

create table "Role" (
  "Id" text primary key,
  "Code" text,
  "Name" text,
  "HosCode" text,
  "Remark" text
);

create table "PermResx" (
  "Id" text primary key,
  "Code" text,
  "Name" text,
  "Parent" text,
  "SubsysId" text,
  "HosCode" text,
  "MenuTitle" text,
  "DesktopIcon" text,
  "IsDesktop" text,
  "IsTabControl" text,
  "Width" integer,
  "Height" integer,
  "SortNO" integer
);

create table "StaffDept" (
  "Id" text primary key,
  "StaffId" text,
  "DeptId" text
);

create table "StaffRole" (
  "Id" text primary key,
  "StaffId" text,
  "RoleId" text
);

create table "RolePerm" (
  "Id" text primary key,
  "RoleId" text,
  "PermResxId" text
);

create table "StaffPerm" (
  "Id" text primary key,
  "StaffId" text,
  "PermResxId" text
);

create table "Subsystem" (
  "Id" text primary key,
  "SubsysCode" text,
  "SubsysName" text,
  "SubsysType" text,
  "Port" integer,
  "RelativeFloder" text,
  "SubsysDetail" text,
  "IsInstallDomain" integer,
  "State" integer
);

create table "SysConfig" (
  "Id" text primary key,
  "ParameterCode" text,
  "ParameterName" text,
  "ParameterValue" text
);

create table "HosRelate" (
  "Id" text primary key,
  "MainHosId" text,
  "HosId" text
);

create table "RoleSubsys" (
  "Id" text primary key,
  "HosCodeId" text,
  "SubsysId" text
);

create table "ShortcutTool" (
  "Id" text primary key,
  "Name" text,
  "Href" text,
  "Iconcls" text,
  "HosCode" text,
  "StaffId" text,
  "OrderNum" integer
);

create table "UnitRegister" (
  "Id" text primary key,
  "UnitName" text,
  "Province" text,
  "City" text,
  "ContactName" text,
  "Sex" text,
  "Phone" text,
  "EMail" text,
  "Message" text,
  "RegTime" timestamp,
  "State" text,
  "ReplyState" text,
  "StaffId" text,
  "StaffName" text,
  "HandleTime" timestamp,
  "HosCode" text
);

create table "RegEmailInfo" (
  "Id" text primary key,
  "UnitRegisterId" text,
  "Title" text,
  "Content" text,
  "SenderEmail" text,
  "CopyTo" text,
  "ServerUrl" text,
  "HosCode" text,
  "StaffId" text,
  "StaffName" text,
  "SendTime" timestamp
);

create table "RegHos" (
  "Id" text primary key,
  "UnitRegisterId" text,
  "HosCodeId" text
);
