/*
 * Data access for enrolled students on MySQL through DbHelperSQL. Besides create, update and
 * delete keyed by St_StudentId, it has listings joined to charges, schools, areas and
 * specialities, and the Report derived table stu1. ReportFilter, Count and Statistics share that
 * table, and the area, school and speciality classes reuse Count and Statistics. Services
 * reassigns classes in one transaction, and Delete also removes the student's charges.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Student（学生）
    /// </summary>
    public class Es_Student
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Student" + DbHelperSQL.Where(strWhere) + " order by St_StudentId");
        }

        /// <summary>学生及其各次缴费（一次缴费一行）与所在区域</summary>
        public DataSet BaStuList(string strWhere)
        {
            // The left join to charges gives one row per charge, or one row with null charge
            // columns for a student who has none; rows stay grouped by student, with charges in
            // numeric order.
            return DbHelperSQL.Query("select * from (select S.*, date_format(S.St_Time, '%Y-%m-%d %H:%i:%s') as St_Time1, C.St_ChargeId, C.St_ChargeSort, C.St_ChargeNames, C.St_Charge,"
                + " date_format(C.St_ChargeTime, '%Y-%m-%d') as St_ChargeTime1, C.St_ChargeNum, H.St_SchoolPopedom from Es_Student S left join Es_Charge C on C.St_ChargeExam=S.St_Exam"
                + " left join Es_Shool H on H.St_SchoolId=S.St_School) R" + DbHelperSQL.Where(strWhere) + " order by St_StudentId, St_ChargeSort+0");
        }

        /// <summary>学生（S）的基本信息及所在区域、所选专业大类与专业，可按缴费（CH）时间查询</summary>
        public DataSet BaStuList1(string strWhere)
        {
            // The charge join exists only so strWhere can filter on CH columns, and distinct folds
            // the repeated rows it creates back to one per student. The condition is not wrapped
            // in a derived table, so it must use the S, CH, H, A, SC and SP aliases.
            return DbHelperSQL.Query("select distinct S.St_StudentId, S.St_Exam, S.St_Name, S.St_Sex, A.St_AreaName, S.St_SchoolLog, SC.St_SpecialityClassName, SP.St_SpecialityName, S.St_Phone, S.St_Live"
                + " from Es_Student S left join Es_Charge CH on CH.St_ChargeExam=S.St_Exam left join Es_Shool H on H.St_SchoolId=S.St_School left join Es_Area A on A.St_AreaId=H.St_SchoolPopedom"
                + " left join Es_SpecialityClass SC on SC.St_SpecialityClassId=S.St_Speciality left join Es_Speciality SP on SP.St_SpecialityId=S.St_SpecialityLog"
                + DbHelperSQL.Where(strWhere) + " order by S.St_Exam");
        }

        /// <summary>学生（S）的应收、减免、已收费用与是否交清，可按班级（CL）查询</summary>
        public DataSet StuCharge(string strWhere)
        {
            // The class is joined only so rows can be filtered on CL columns; the amounts come
            // from the student row itself.
            return DbHelperSQL.Query("select S.St_StudentId, S.St_Exam, S.St_Name, S.St_Charge_All, S.St_derate, S.St_Actual, S.St_Charge_State from Es_Student S"
                + " left join Es_Class CL on CL.St_ClassId=S.St_Student_Class" + DbHelperSQL.Where(strWhere) + " order by S.St_Exam");
        }

        /// <summary>学生（stu1）及其两个志愿的专业大类与专业、所在区域，供招生报表按条件查询</summary>
        internal const string Report = "(select S.*, S.St_Brith as St_Brith1, date_format(S.St_Time, '%Y-%m-%d') as St_Time1, H.St_SchoolName as St_Schoolname, H.St_SchoolPopedom, A.St_AreaName,"
            + " C1.St_SpecialityClassName, P1.St_SpecialityName, C2.St_SpecialityClassName as speclass, P2.St_SpecialityName as spe from Es_Student S"
            + " left join Es_Shool H on H.St_SchoolId=S.St_School left join Es_Area A on A.St_AreaId=H.St_SchoolPopedom"
            + " left join Es_SpecialityClass C1 on C1.St_SpecialityClassId=S.St_Speciality left join Es_Speciality P1 on P1.St_SpecialityId=S.St_SpecialityLog"
            + " left join Es_SpecialityClass C2 on C2.St_SpecialityClassId=S.St_Specialitys left join Es_Speciality P2 on P2.St_SpecialityId=S.St_SpecialityLogs) stu1";

        /// <summary>
        /// Conditions run against the stu1 columns; students whose school, area or speciality rows
        /// are missing still appear, with nulls in those columns.
        /// </summary>
        public DataSet GetstuList(string strWhere, params object[] values)
        {
            return DbHelperSQL.Query("select * from " + Report + DbHelperSQL.Where(strWhere) + " order by St_Exam", values);
        }

        /// <summary>报表页面传入的筛选值（年度、是否有效、区域、毕业学校、专业大类、专业、录入时间段）：给出的每一项为一个条件，其值依次加入 values</summary>
        public static string ReportFilter(NameValueCollection request, List<object> values)
        {
            // Conditions and values come in pairs, and the pair order fixes the order of the
            // appended values, which must match the order of the ? marks. St_TimeStart and
            // St_TimeEnd form an inclusive range on St_Time.
            return DbHelperSQL.Filter(values, "St_StudentYear=?", request["St_StudentYear"], "St_State=?", request["St_State"], "St_SchoolPopedom=?", request["St_SchoolPopedom"],
                "St_School=?", request["St_School"], "St_Speciality=?", request["St_Speciality"], "St_SpecialityLog=?", request["St_SpecialityLog"],
                "St_Time>=?", request["St_TimeStart"], "St_Time<=?", request["St_TimeEnd"]);
        }

        /// <summary>符合条件的报名人数（column1）</summary>
        internal static DataSet Count(string strWhere, object[] values)
        {
            // Returns one row whose column1 holds the count.
            return DbHelperSQL.Query("select count(*) as column1 from " + Report + DbHelperSQL.Where(strWhere), values);
        }

        /// <summary>按 groups 统计符合 strWhere 的报名人数（countName）、平均成绩与占 baseWhere 人数的百分比（values 先为 baseWhere 的值，后为 strWhere 的值）</summary>
        internal static DataSet Statistics(string groups, string countName, string strWhere, string baseWhere, object[] values)
        {
            // The baseWhere subquery sits in the select list ahead of the outer strWhere, which is
            // why its values come first. Example: 30 matching students in a group out of 120 in
            // the base gives 25.00%. A base count of 0 divides by zero to null, so 百分比 is null.
            // Adding 0 makes St_GradeAll average as a number.
            return DbHelperSQL.Query("select " + groups + ", count(*) as " + countName + ", round(avg(St_GradeAll+0), 2) as 平均成绩,"
                + " concat(round(count(*)*100/(select count(*) from " + Report + DbHelperSQL.Where(baseWhere) + "), 2), '%') as 百分比 from " + Report
                + DbHelperSQL.Where(strWhere) + " group by " + groups + " order by " + groups, values);
        }

        public Model.Es_Student GetModel(string St_StudentId)
        {
            return DbHelperSQL.GetModel<Model.Es_Student>("Es_Student", "St_StudentId", St_StudentId);
        }

        /// <summary>按准考证号把激活年度的 count 名学生分到各自的班级（一个事务），成功返回 "1"</summary>
        public string Services(string[] exam, string[] classId, int count)
        {
            string sql = "start transaction;";
            // Each update has two placeholders, so values holds pairs: for count 2 it is
            // classId[0], exam[0], classId[1], exam[1]. Both arrays need at least count items.
            object[] values = new object[count * 2];
            for (int i = 0; i < count; i++)
            {
                // Only rows in the year marked 激活 are changed. If no year has that state, the
                // subquery gives null and no row is updated; the subquery must return at most one
                // row.
                sql += " update Es_Student set St_Student_Class=? where St_Exam=? and St_StudentYear=(select St_YearId from Es_Year where St_YearStates='激活');";
                values[i * 2] = classId[i]; values[i * 2 + 1] = exam[i];
            }
            // All statements are sent in one call so they commit together; a count of 0 runs an
            // empty transaction.
            DbHelperSQL.ExecuteSql(sql + " commit;", values);
            return "1";
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Student", "St_StudentId");
        }

        public void Add(Model.Es_Student model)
        {
            DbHelperSQL.Insert("Es_Student", model);
        }

        public void Update(Model.Es_Student model)
        {
            DbHelperSQL.Update("Es_Student", "St_StudentId", model);
        }

        /// <summary>删除学生及其缴费（按准考证号）</summary>
        public void Delete(string St_StudentId)
        {
            // The left join lets a student with no charges still be deleted, and that student's
            // charges are matched by St_Exam.
            DbHelperSQL.ExecuteSql("delete S, C from Es_Student S left join Es_Charge C on C.St_ChargeExam=S.St_Exam where S.St_StudentId=?", St_StudentId);
        }
    }
}
