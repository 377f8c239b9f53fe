using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_OrganizationalStructure（组织大类）
    /// </summary>
    public class Os_OrganizationalStructure
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_OrganizationalStructure" + DbHelperSQL.Where(strWhere));
        }
    }
}
