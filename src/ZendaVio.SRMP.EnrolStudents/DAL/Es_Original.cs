/*
 * Data access for the Es_Original table via DbHelperSQL, with the same shape as the class table
 * plus GetModel, which hands single-row mapping to the helper's generic method using the table,
 * key column and id.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Original（原始资料）
    /// </summary>
    public class Es_Original
    {
        public DataSet GetList(string strWhere)
        {
            // Rows come back sorted by St_OriginalId; the caller's condition sits between the
            // table name and the ORDER BY.
            return DbHelperSQL.Query("select * from Es_Original" + DbHelperSQL.Where(strWhere) + " order by St_OriginalId");
        }

        public Model.Es_Original GetModel(string St_OriginalId)
        {
            return DbHelperSQL.GetModel<Model.Es_Original>("Es_Original", "St_OriginalId", St_OriginalId);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Original", "St_OriginalId");
        }

        public void Add(Model.Es_Original model)
        {
            DbHelperSQL.Insert("Es_Original", model);
        }

        public void Update(Model.Es_Original model)
        {
            DbHelperSQL.Update("Es_Original", "St_OriginalId", model);
        }

        public void Delete(string St_OriginalId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Original where St_OriginalId=?", St_OriginalId);
        }
    }
}
