/*
 * Data access for source schools. It does create, update and delete on Es_Shool keyed by
 * St_SchoolId, and it leaves counts and per-school statistics to the student report queries in
 * Es_Student.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Shool（生源学校）
    /// </summary>
    public class Es_Shool
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Shool" + DbHelperSQL.Where(strWhere) + " order by St_SchoolId");
        }

        /// <summary>符合条件的报名人数（column1）</summary>
        public DataSet shoolling(string strWhere, params object[] values)
        {
            // strWhere is applied to the student report rows, so it filters students, not schools.
            return Es_Student.Count(strWhere, values);
        }

        /// <summary>各毕业学校的人数、平均成绩与所占百分比</summary>
        public DataSet GetshoolList(string strWhere, string baseWhere, params object[] values)
        {
            // St_Schoolname is the report's alias for the school name, and students without a
            // matching school are grouped under a null name.
            return Es_Student.Statistics("St_Schoolname", "学校人数", strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Shool", "St_SchoolId");
        }

        public void Add(Model.Es_Shool model)
        {
            DbHelperSQL.Insert("Es_Shool", model);
        }

        public void Update(Model.Es_Shool model)
        {
            DbHelperSQL.Update("Es_Shool", "St_SchoolId", model);
        }

        public void Delete(string St_SchoolId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Shool where St_SchoolId=?", St_SchoolId);
        }
    }
}
