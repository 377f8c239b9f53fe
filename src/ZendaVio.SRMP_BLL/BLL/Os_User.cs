/*
 * Business layer for staff users that forwards every call unchanged to DAL.Os_User. It offers the
 * CRUD set and a single-user GetModel lookup keyed by Eo_UserId. It also has several list reads
 * that each take a condition string, two of them with a second one, and Services, a batch call
 * over parallel arrays.
 */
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

        public DataSet GetUserDpResult(string strWhere)
        {
            return dal.GetUserDpResult(strWhere);
        }

        public DataSet GetResult(string where, string strWhere)
        {
            return dal.GetResult(where, strWhere);
        }

        public DataSet GetDepartmentPeople(string strWhere)
        {
            return dal.GetDepartmentPeople(strWhere);
        }

        public DataSet GetStructureTeacherResult(string strWhere)
        {
            return dal.GetStructureTeacherResult(strWhere);
        }

        public void Update(Model.Os_User model)
        {
            dal.Update(model);
        }

        public Model.Os_User GetModel(string Eo_UserId)
        {
            return dal.GetModel(Eo_UserId);
        }

        public DataSet GetTList(string strWhere)
        {
            return dal.GetTList(strWhere);
        }

        public DataSet GetTTList(string strWhere)
        {
            return dal.GetTTList(strWhere);
        }

        public void Add(Model.Os_User model)
        {
            dal.Add(model);
        }

        /// <summary>
        /// The six arrays and count are handed to the DAL together in this order, and its string
        /// result comes back as is; nothing here checks that the arrays share a length or that
        /// count fits them.
        /// </summary>
        public string Services(string[] id, string[] log, string[] name, string[] state, string[] weave, string[] remarks, int count)
        {
            return dal.Services(id, log, name, state, weave, remarks, count);
        }

        public void Delete(string Eo_UserId)
        {
            dal.Delete(Eo_UserId);
        }
    }
}
