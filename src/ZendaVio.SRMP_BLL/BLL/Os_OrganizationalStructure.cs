/*
 * Business layer for organization categories that forwards list, id creation, insert and delete to
 * DAL.Os_OrganizationalStructure; Delete takes the structure number as its key, and no update is
 * offered.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_OrganizationalStructure（组织大类）
    /// </summary>
    public class Os_OrganizationalStructure
    {
        private readonly DAL.Os_OrganizationalStructure dal = new DAL.Os_OrganizationalStructure();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_OrganizationalStructure model)
        {
            dal.Add(model);
        }

        public void Delete(string OrganizationalStructureNo)
        {
            dal.Delete(OrganizationalStructureNo);
        }
    }
}
