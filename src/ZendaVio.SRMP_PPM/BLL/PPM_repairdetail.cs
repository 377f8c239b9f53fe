/*
 * Business layer for repair orders that passes each call straight to DAL.PPM_repairdetail, so
 * filters, null results and errors reach the caller exactly as the DAL gives them.
 */
using System.Data;

namespace ZendaVio.SRMP_PPM.BLL
{
    /// <summary>
    /// 业务逻辑类：PPM_repairdetail（报修单）
    /// </summary>
    public class PPM_repairdetail
    {
        private readonly DAL.PPM_repairdetail dal = new DAL.PPM_repairdetail();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// Same filter as GetList, but over rows joined with the reporting department's structure
        /// number and name.
        /// </summary>
        public DataSet GetList1(string strWhere)
        {
            return dal.GetList1(strWhere);
        }

        /// <summary>
        /// Null when no order has that id.
        /// </summary>
        public Model.PPM_repairdetail GetModel(string tb_repairdetailId)
        {
            return dal.GetModel(tb_repairdetailId);
        }

        public void Add(Model.PPM_repairdetail model)
        {
            dal.Add(model);
        }

        public void Update(Model.PPM_repairdetail model)
        {
            dal.Update(model);
        }

        public void Delete(string tb_repairdetailId)
        {
            dal.Delete(tb_repairdetailId);
        }
    }
}
