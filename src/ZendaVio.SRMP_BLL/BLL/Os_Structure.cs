/*
 * Business layer for organizations, forwarding each call to DAL.Os_Structure with no checks.
 * Besides CRUD it exposes five list reads, each taking one condition string that is passed on as
 * is; how each query differs lives entirely in the DAL.
 */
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

        public DataSet GetReuslt(string strWhere)
        {
            return dal.GetReuslt(strWhere);
        }

        public DataSet GetResultStructure(string strWhere)
        {
            return dal.GetResultStructure(strWhere);
        }

        public DataSet GetShenStructure(string strWhere)
        {
            return dal.GetShenStructure(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_Structure model)
        {
            dal.Add(model);
        }

        public void Update(Model.Os_Structure model)
        {
            dal.Update(model);
        }

        public void Delete(string StructureNo)
        {
            dal.Delete(StructureNo);
        }

        /// <summary>
        /// Passes the condition to a second DAL list query, separate from GetList.
        /// </summary>
        public DataSet GetList1(string strWhere)
        {
            return dal.GetList1(strWhere);
        }
    }
}
