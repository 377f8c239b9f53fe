/*
 * Data access for specialities. It does create, update and delete on Es_Speciality keyed by
 * St_SpecialityId, and it lists specialities joined to their year and speciality class. Its
 * enrolment counts and statistics come from the student report query in Es_Student.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Speciality（专业）
    /// </summary>
    public class Es_Speciality
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Speciality" + DbHelperSQL.Where(strWhere) + " order by St_SpecialityId");
        }

        /// <summary>专业及其年度与专业大类</summary>
        public DataSet GetSpYear(string strWhere)
        {
            // The inner joins leave out specialities whose year or class row is missing, and the
            // derived table R lets strWhere use the joined columns without prefixes.
            return DbHelperSQL.Query("select * from (select s.*, y.St_YearName, c.St_SpecialityClassId, c.St_SpecialityClassName from Es_Speciality s join Es_Year y on y.St_YearId=s.St_SpecialityYear"
                + " join Es_SpecialityClass c on c.St_SpecialityClassId=s.St_SpecialityClass) R" + DbHelperSQL.Where(strWhere) + " order by St_SpecialityId");
        }

        /// <summary>符合条件的报名人数（column1）</summary>
        public DataSet speling(string strWhere, params object[] values)
        {
            return Es_Student.Count(strWhere, values);
        }

        /// <summary>各专业（第一志愿）的报名人数、平均成绩与所占百分比</summary>
        public DataSet GetspeList(string strWhere, string baseWhere, params object[] values)
        {
            // Both columns go into the select, group by and order by clauses, so each class and
            // speciality pair of a student's first choice is one row; the second-choice columns
            // are not grouped.
            return Es_Student.Statistics("St_SpecialityClassName, St_SpecialityName", "报名人数", strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Speciality", "St_SpecialityId");
        }

        public void Add(Model.Es_Speciality model)
        {
            DbHelperSQL.Insert("Es_Speciality", model);
        }

        public void Update(Model.Es_Speciality model)
        {
            DbHelperSQL.Update("Es_Speciality", "St_SpecialityId", model);
        }

        public void Delete(string St_SpecialityId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Speciality where St_SpecialityId=?", St_SpecialityId);
        }
    }
}
