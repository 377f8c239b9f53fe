using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_UserRole（用户角色）
    /// </summary>
    public class Os_UserRole
    {
        private readonly DAL.Os_UserRole dal = new DAL.Os_UserRole();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
    }
}
