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
            return DbHelperSQL.Query("select * from Os_FunctionCollate" + DbHelperSQL.Where(strWhere));
        }
    }
}
