/*
 * Keeps role-to-function links in Os_FunctionCollate as rows pairing a RoleId with a FunctionNum;
 * links are read by condition, inserted, and removed one at a time by ConstrastId.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_FunctionCollate（角色功能）
    /// </summary>
    public class Os_FunctionCollate
    {
        public DataSet GetList(string strWhere)
        {
            // No order by is given, so rows come back in no fixed order.
            return DbHelperSQL.Query("select * from Os_FunctionCollate" + DbHelperSQL.Where(strWhere));
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_FunctionCollate", "ConstrastId");
        }

        public void Add(Model.Os_FunctionCollate model)
        {
            DbHelperSQL.ExecuteSql("insert into Os_FunctionCollate (ConstrastId, RoleId, FunctionNum) values (?, ?, ?)", model.ConstrastId, model.RoleId, model.FunctionNum);
        }

        public void Delete(string ConstrastId)
        {
            DbHelperSQL.ExecuteSql("delete from Os_FunctionCollate where ConstrastId=?", ConstrastId);
        }
    }
}
