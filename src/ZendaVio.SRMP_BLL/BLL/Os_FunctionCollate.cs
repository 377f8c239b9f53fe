/*
 * Business layer for role-function records, forwarding list, id creation, insert and delete
 * unchanged to DAL.Os_FunctionCollate; no update method is offered.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_FunctionCollate（角色功能）
    /// </summary>
    public class Os_FunctionCollate
    {
        private readonly DAL.Os_FunctionCollate dal = new DAL.Os_FunctionCollate();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_FunctionCollate model)
        {
            dal.Add(model);
        }

        public void Delete(string ConstrastId)
        {
            dal.Delete(ConstrastId);
        }
    }
}
