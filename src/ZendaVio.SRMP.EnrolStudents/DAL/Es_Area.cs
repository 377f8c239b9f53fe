/*
 * Data access for areas through DbHelperSQL. It offers plain reads and writes keyed by St_AreaId
 * and a school listing joined to year and area. Its enrolment counts and statistics reuse the
 * student report query in Es_Student.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Area（区域）
    /// </summary>
    public class Es_Area
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Area" + DbHelperSQL.Where(strWhere) + " order by St_AreaId");
        }

        /// <summary>学校及其年度与区域</summary>
        public DataSet GetSYAList(string strWhere)
        {
            // The inner joins drop schools whose year or area row is missing, and wrapping the
            // join in R lets strWhere use unqualified column names from all three tables.
            return DbHelperSQL.Query("select * from (select s.*, y.St_YearId, y.St_YearName, a.St_AreaId, a.St_AreaName from Es_Shool s join Es_Year y on y.St_YearId=s.St_SchoolYear"
                + " join Es_Area a on a.St_AreaId=s.St_SchoolPopedom) R" + DbHelperSQL.Where(strWhere) + " order by St_SchoolId");
        }

        /// <summary>符合条件的报名人数（column1）</summary>
        public DataSet Arealing(string strWhere, params object[] values)
        {
            return Es_Student.Count(strWhere, values);
        }

        /// <summary>各区域的报名人数、平均成绩与所占百分比</summary>
        public DataSet BaAreaList(string strWhere, string baseWhere, params object[] values)
        {
            // Groups by area name, so an area with no matching students produces no row.
            return Es_Student.Statistics("St_AreaName", "报名人数", strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Area", "St_AreaId");
        }

        public void Add(Model.Es_Area model)
        {
            DbHelperSQL.Insert("Es_Area", model);
        }

        public void Update(Model.Es_Area model)
        {
            DbHelperSQL.Update("Es_Area", "St_AreaId", model);
        }

        public void Delete(string St_AreaId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Area where St_AreaId=?", St_AreaId);
        }
    }
}
