/*
 * Business layer for department-category job records; list, id creation, insert and delete are
 * forwarded unchanged to DAL.Os_DepartmentJob, and there is no update method.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_DepartmentJob（组织大类的职位）
    /// </summary>
    public class Os_DepartmentJob
    {
        private readonly DAL.Os_DepartmentJob dal = new DAL.Os_DepartmentJob();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_DepartmentJob model)
        {
            dal.Add(model);
        }

        public void Delete(string JobId)
        {
            dal.Delete(JobId);
        }
    }
}
