/*
 * Business layer for charges. Every call goes straight through to a private DAL.Es_Charge with no
 * checks of its own, so callers build the condition strings and positional values.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Charge（缴费）
    /// </summary>
    public class Es_Charge
    {
        private readonly DAL.Es_Charge dal = new DAL.Es_Charge();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetargeList(string strWhere, params object[] values)
        {
            return dal.GetargeList(strWhere, values);
        }

        /// <summary>
        /// Each row carries a student's amount due, reduction, total paid and balance owed, and
        /// strWhere may filter on those computed columns.
        /// </summary>
        public DataSet GetclassList(string strWhere, params object[] values)
        {
            return dal.GetclassList(strWhere, values);
        }

        public Model.Es_Charge GetModel(string St_ChargeId)
        {
            return dal.GetModel(St_ChargeId);
        }

        public void Add(Model.Es_Charge model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Charge model)
        {
            dal.Update(model);
        }

        public void Delete(string St_ChargeId)
        {
            dal.Delete(St_ChargeId);
        }
    }
}
