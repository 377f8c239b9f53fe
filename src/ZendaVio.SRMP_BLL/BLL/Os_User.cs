using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_User（教工用户）
    /// </summary>
    public class Os_User
    {
        private readonly DAL.Os_User dal = new DAL.Os_User();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetUserResult(string strWhere)
        {
            return dal.GetUserResult(strWhere);
        }

        public DataSet GetResult(string where, string strWhere)
        {
            return dal.GetResult(where, strWhere);
        }

        public DataSet GetStructureTeacherResult(string strWhere)
        {
            return dal.GetStructureTeacherResult(strWhere);
        }

        public void Update(Model.Os_User model)
        {
            dal.Update(model);
        }
    }
}
