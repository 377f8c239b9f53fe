/*
 * Business layer for Eo_SetStaff records, the staff who attend open lessons and their ratings.
 * Every call is forwarded to a private DAL.Eo_SetStaff without checks.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Eo_SetStaff（听课教师及其评分）
    /// </summary>
    public class Eo_SetStaff
    {
        private readonly DAL.Eo_SetStaff dal = new DAL.Eo_SetStaff();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetSetStaffLook(string strWhere)
        {
            return dal.GetSetStaffLook(strWhere);
        }

        /// <summary>
        /// termId fills the three term placeholders ahead of values, and values serve strWhere
        /// only.
        /// </summary>
        public DataSet GetReport(string termId, string strWhere, params object[] values)
        {
            return dal.GetReport(termId, strWhere, values);
        }

        public void Add(Model.Eo_SetStaff model)
        {
            dal.Add(model);
        }

        public void Update(Model.Eo_SetStaff model)
        {
            dal.Update(model);
        }

        public void Delete(string Eo_SetStaffId)
        {
            dal.Delete(Eo_SetStaffId);
        }
    }
}
