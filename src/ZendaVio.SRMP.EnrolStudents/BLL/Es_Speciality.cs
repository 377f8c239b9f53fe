/*
 * Business layer for specialities. Every call is forwarded to a private DAL.Es_Speciality, and
 * condition strings and values pass through unchanged, so their syntax is that of the DAL queries.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Speciality（专业）
    /// </summary>
    public class Es_Speciality
    {
        private readonly DAL.Es_Speciality dal = new DAL.Es_Speciality();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// Each row is a speciality joined with its year and speciality class, and specialities
        /// missing either of these are left out.
        /// </summary>
        public DataSet GetSpYear(string strWhere)
        {
            return dal.GetSpYear(strWhere);
        }

        public DataSet speling(string strWhere, params object[] values)
        {
            return dal.speling(strWhere, values);
        }

        /// <summary>
        /// values must list baseWhere's placeholders before strWhere's.
        /// </summary>
        public DataSet GetspeList(string strWhere, string baseWhere, params object[] values)
        {
            return dal.GetspeList(strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Speciality model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Speciality model)
        {
            dal.Update(model);
        }

        public void Delete(string St_SpecialityId)
        {
            dal.Delete(St_SpecialityId);
        }
    }
}
