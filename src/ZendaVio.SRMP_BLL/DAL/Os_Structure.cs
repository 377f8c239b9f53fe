using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_Structure（组织）
    /// </summary>
    public class Os_Structure
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_Structure" + DbHelperSQL.Where(strWhere));
        }
    }
}
