/*
 * Business layer for user-role records, forwarding list, id creation, insert, update and delete
 * unchanged to DAL.Os_UserRole; Delete is keyed by PdmId.
 */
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

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_UserRole model)
        {
            dal.Add(model);
        }

        public void Update(Model.Os_UserRole model)
        {
            dal.Update(model);
        }

        public void Delete(string PdmId)
        {
            dal.Delete(PdmId);
        }
    }
}
