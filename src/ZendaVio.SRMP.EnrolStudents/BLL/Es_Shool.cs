/*
 * Business layer for source schools. Each method hands its arguments to one private DAL.Es_Shool
 * and returns what it gets back, without checking them.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Shool（生源学校）
    /// </summary>
    public class Es_Shool
    {
        private readonly DAL.Es_Shool dal = new DAL.Es_Shool();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// Returns only a single column1 count of matching enrolments, and the condition is written
        /// against the student report columns rather than the school table.
        /// </summary>
        public DataSet shoolling(string strWhere, params object[] values)
        {
            return dal.shoolling(strWhere, values);
        }

        public DataSet GetshoolList(string strWhere, string baseWhere, params object[] values)
        {
            return dal.GetshoolList(strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Shool model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Shool model)
        {
            dal.Update(model);
        }

        public void Delete(string St_SchoolId)
        {
            dal.Delete(St_SchoolId);
        }
    }
}
