/*
 * Data access for the Es_Year table via DbHelperSQL. Unlike the other Es tables, lists are ordered
 * by St_YearSort rather than by the id, and the three list methods share one query shape.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Year（招生年度）
    /// </summary>
    public class Es_Year
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Year" + DbHelperSQL.Where(strWhere) + " order by St_YearSort");
        }

        /// <summary>最新的年度在前</summary>
        public DataSet GetDescList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Year" + DbHelperSQL.Where(strWhere) + " order by St_YearSort desc");
        }

        public DataSet GetAllList()
        {
            // Delegates to GetList, so the full list keeps GetList's ascending St_YearSort order.
            return GetList("");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Year", "St_YearId");
        }

        public void Add(Model.Es_Year model)
        {
            DbHelperSQL.Insert("Es_Year", model);
        }

        public void Update(Model.Es_Year model)
        {
            DbHelperSQL.Update("Es_Year", "St_YearId", model);
        }

        public void Delete(string St_YearId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Year where St_YearId=?", St_YearId);
        }
    }
}
