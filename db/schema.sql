-- SRMP database (MariaDB). Tables and columns as the pages use them.
set names utf8mb4;

create table Os_User (
  Eo_UserId int not null primary key,
  Eo_UserLog varchar(50) not null unique,
  Eo_UserName varchar(50) not null default '',
  Eo_UserPwd varchar(32) not null default '',
  Eo_UserPopedom varchar(500) not null default '',
  Eo_UserState varchar(20) not null default '在职',
  Eo_UserWeave varchar(20) not null default '',
  Eo_UserRemarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Os_UserRole (
  PdmId int not null primary key,
  PdmName varchar(50) not null,
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Os_FunctionCollate (
  ConstrastId int not null primary key,
  RoleId int not null,
  FunctionNum varchar(100) not null,
  key (RoleId, FunctionNum)
) default charset=utf8mb4;

create table Os_OrganizationalStructure (
  OrganizationalStructureNo int not null primary key,
  OrganizationalStructureName varchar(100) not null,
  Administrator varchar(20) not null default '否',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Os_Structure (
  StructureNo int not null primary key,
  StructureName varchar(100) not null,
  OrganizationalStructureNo int not null,
  Established datetime null,
  EndTime datetime null,
  History varchar(10) not null default '否',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Os_StructureTeacher (
  StructureTeacherId int not null primary key,
  TeachersNo varchar(50) not null,
  StructureNo int not null,
  Position varchar(500) not null default '',
  AddTime datetime null,
  LeaveTime datetime null,
  History varchar(10) not null default '否',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Os_DepartmentJob (
  JobId int not null primary key,
  JobName varchar(100) not null,
  JobState varchar(10) not null default '否',
  JobDepartment int not null
) default charset=utf8mb4;
