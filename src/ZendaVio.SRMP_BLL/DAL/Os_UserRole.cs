using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_UserRole（用户角色）
    /// </summary>
    public class Os_UserRole
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_UserRole" + DbHelperSQL.Where(strWhere));
        }
    }
}
