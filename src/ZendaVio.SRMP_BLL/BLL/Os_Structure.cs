using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_Structure（组织）
    /// </summary>
    public class Os_Structure
    {
        private readonly DAL.Os_Structure dal = new DAL.Os_Structure();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
    }
}
