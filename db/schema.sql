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

create table PPM_repairclass (
  tb_repairclassId int not null primary key,
  tb_repairclass varchar(100) not null
) default charset=utf8mb4;

create table PPM_repairdetail (
  tb_repairdetailId int not null primary key,
  tb_repairtime varchar(10) not null,
  tb_repairdepartment varchar(20),
  tb_repairclass varchar(100),
  tb_repairclassId varchar(20),
  tb_address varchar(200),
  tb_grade varchar(100),
  tb_repaircontent varchar(1000),
  tb_repairreason varchar(1000),
  tb_repaircompensation varchar(200),
  tb_repairpersonNo varchar(50),
  tb_repaircontact varchar(100),
  tb_repairremark varchar(1000),
  tb_repairreverse varchar(1000),
  tb_repairreversestate varchar(10) default '否',
  tb_repairresolvestate varchar(10) default '否'
) default charset=utf8mb4;

create table Eo_Term (
  Eo_TermId int not null primary key,
  Eo_TermName varchar(100) not null,
  Eo_TermStart datetime null,
  Eo_TermEnd datetime null,
  Eo_TermState varchar(1) not null default '0'
) default charset=utf8mb4;

create table Eo_OpenDivision (
  Eo_OpenDivisionId int not null primary key,
  Eo_OpenDivisionName varchar(200) not null,
  Eo_OpenDivisionPlace varchar(200) not null default '',
  Eo_OpenDivisionTer varchar(20) not null default '',
  Eo_OpenDivisionType varchar(20) not null default '',
  Eo_OpenDivisionTime varchar(10) not null default '',
  Eo_ClassNum varchar(20) not null default '',
  Eo_TermId varchar(20) not null default ''
) default charset=utf8mb4;

create table Eo_SetStaff (
  Eo_SetStaffId int not null primary key,
  Eo_UserId varchar(20) not null,
  Eo_OpenDivisionId varchar(20) not null,
  Eo_Time datetime null,
  Eo_Rating varchar(20) not null default '',
  Eo_Reviews varchar(2000) not null default ''
) default charset=utf8mb4;

create table Eo_File (
  Eo_FileId int not null primary key,
  Eo_OpenDivision varchar(20) not null,
  Eo_TeachingPlan longblob,
  Eo_ClassFile longblob,
  Eo_TeaPlanType varchar(20),
  Eo_ClassType varchar(20)
) default charset=utf8mb4;

create table Pe_PrizeType (
  PrizeNo int not null primary key,
  PrizeName varchar(100) not null
) default charset=utf8mb4;

create table Pe_CardType (
  TypeNo int not null primary key,
  TypeName varchar(100) not null
) default charset=utf8mb4;

create table Pe_PrizeCard (
  Id int not null primary key,
  TeachersNo varchar(50) not null,
  TypeNo varchar(20) not null,
  CardNo varchar(50) not null default '',
  State varchar(10) not null default '是',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Pe_AllPrizeExtend (
  PrizeExtendId int not null primary key,
  PrizeTypeId varchar(20) not null,
  CardTypeId varchar(20) not null,
  AllMoney decimal(18,2) not null default 0,
  ExtendMonth varchar(20) not null,
  AccountTime varchar(20) not null default '',
  Weave varchar(20) not null default '',
  AuditingState varchar(10) not null default '否',
  DepartmentCheck varchar(10) not null default '否',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Pe_DepartmentPeizeExtend (
  DepartmentExtendId int not null primary key,
  PrizeExtendId varchar(20) not null,
  DepartmentId varchar(20) not null,
  AllMoney decimal(18,2) not null default 0,
  AuditingState varchar(10) not null default '否',
  AuditingTime varchar(20) not null default '',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Pe_PopPrize (
  PrizeId int not null primary key,
  PrizeExtendId varchar(20) not null,
  TeacherId varchar(50) not null,
  Money decimal(18,2) not null default 0,
  BoonDepartmentId varchar(20) not null default '',
  SpecialPeople varchar(10) not null default '否',
  Remarks varchar(500) not null default ''
) default charset=utf8mb4;

create table Es_Year (
  St_YearId int not null primary key,
  St_YearName varchar(100) not null,
  St_YearTimeStart datetime null,
  St_YearTimeEnd datetime null,
  St_YearStates varchar(20) not null default '没激活',
  St_YearUserStates varchar(20) not null default '',
  St_YearSort int not null default 0,
  St_Change varchar(50) not null default '',
  St_YearRemark varchar(500) not null default '',
  St_YearTemp varchar(100) null,
  St_Choose varchar(100) null
) default charset=utf8mb4;

create table Es_Area (
  St_AreaId int not null primary key,
  St_AreaName varchar(100) not null,
  St_AreaRemark varchar(500) not null default '',
  St_AreaTemp varchar(100) null,
  St_AreaYear varchar(20) not null
) default charset=utf8mb4;

create table Es_Shool (
  St_SchoolId int not null primary key,
  St_SchoolName varchar(100) not null,
  St_SchoolPopedom varchar(20) not null,
  St_SchoolTemp varchar(100) null,
  St_SpecialityRemarks varchar(500) not null default '',
  St_SchoolYear varchar(20) not null
) default charset=utf8mb4;

create table Es_SpecialityClass (
  St_SpecialityClassId int not null primary key,
  St_SpecialityClassName varchar(100) not null,
  St_SpecialityClassNameRemarks varchar(500) not null default '',
  St_SpecialityClassTemp varchar(100) null,
  St_SpecialityClassYear varchar(20) not null
) default charset=utf8mb4;

create table Es_Speciality (
  St_SpecialityId int not null primary key,
  St_SpecialityClass varchar(20) not null,
  St_SpecialityName varchar(100) not null,
  St_SpecialityRemarks varchar(500) not null default '',
  St_SpecialityTemp varchar(100) null,
  St_SpecialityYear varchar(20) not null
) default charset=utf8mb4;

create table Es_Class (
  St_ClassId int not null primary key,
  St_ClassName varchar(100) not null,
  St_ClassRemark varchar(500) not null default '',
  St_ClassState varchar(10) not null default '是',
  St_ClassTemp varchar(100) null,
  St_ClassYear varchar(20) not null
) default charset=utf8mb4;

create table Es_Student (
  St_StudentId int not null primary key,
  St_Exam varchar(50) not null,
  St_Name varchar(50) not null default '',
  St_Sex varchar(10) null, St_IdentityCard varchar(30) null, St_Brith varchar(20) null, St_Live varchar(20) null, St_GoverFace varchar(20) null,
  St_GradeAll varchar(20) null, St_GradeChinese varchar(20) null, St_GradeMath varchar(20) null, St_GradeEnglish varchar(20) null,
  St_GradePhysics varchar(20) null, St_GradeChymist varchar(20) null, St_GradePolity varchar(20) null, St_GradeHistroy varchar(20) null, St_GradeOther varchar(20) null,
  St_Address varchar(200) null, St_Code varchar(20) null, St_Phone varchar(50) null,
  St_Charge_All varchar(20) null, St_derate varchar(20) null, St_Actual varchar(20) null, St_Charge_State varchar(10) null,
  St_StudentYear varchar(20) null, St_Speciality varchar(20) null, St_Specialitys varchar(20) null, St_SpecialityLog varchar(20) null, St_SpecialityLogs varchar(20) null,
  St_School varchar(20) null, St_SchoolLog varchar(100) null, St_School_Remarks varchar(500) null, St_Long varchar(50) null,
  St_Student_Class varchar(20) null, St_State varchar(10) null,
  St_ParentAppellation varchar(20) null, St_ParentName varchar(50) null, St_ParentWork varchar(100) null, St_ParentPhone varchar(50) null,
  St_ParentsAppellation varchar(20) null, St_ParentsName varchar(50) null, St_ParentsWork varchar(100) null, St_ParentsPhone varchar(50) null,
  St_Time datetime null, St_User varchar(50) null
) default charset=utf8mb4;

create table Es_Original (
  St_OriginalId int not null primary key,
  St_OriginalName varchar(200) not null,
  St_OriginalDate datetime null,
  St_OriginalRemark varchar(500) not null default '',
  St_OriginalFile longblob,
  St_OriginalTemp varchar(20) not null default ''
) default charset=utf8mb4;

create table Es_Charge (
  St_ChargeId int not null primary key,
  St_ChargeSort varchar(10) not null default '1',
  St_ChargeExam varchar(50) not null,
  St_ChargeNames varchar(100) not null default '',
  St_Charge varchar(20) not null default '0',
  St_ChargeNum varchar(50) not null default '',
  St_ChargeTime datetime null
) default charset=utf8mb4;
