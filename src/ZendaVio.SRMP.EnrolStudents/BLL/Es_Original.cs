/*
 * Business layer for original-material records, forwarding each call unchanged to a
 * DAL.Es_Original object. Unlike the class and year layers, it also exposes GetModel for reading
 * one record by id.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Original（原始资料）
    /// </summary>
    public class Es_Original
    {
        private readonly DAL.Es_Original dal = new DAL.Es_Original();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// Returns whatever the DAL's generic single-row lookup yields for the id; no null check is
        /// made here.
        /// </summary>
        public Model.Es_Original GetModel(string St_OriginalId)
        {
            return dal.GetModel(St_OriginalId);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Original model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Original model)
        {
            dal.Update(model);
        }

        public void Delete(string St_OriginalId)
        {
            dal.Delete(St_OriginalId);
        }
    }
}
