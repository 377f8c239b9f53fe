/*
 * Business layer for repair categories that forwards each call unchanged to one
 * DAL.PPM_repairclass instance, adding no checks of its own.
 */
using System.Data;

namespace ZendaVio.SRMP_PPM.BLL
{
    /// <summary>
    /// 业务逻辑类：PPM_repairclass（报修类别）
    /// </summary>
    public class PPM_repairclass
    {
        /// <summary>
        /// The DAL class has no fields, so one instance serves every call.
        /// </summary>
        private readonly DAL.PPM_repairclass dal = new DAL.PPM_repairclass();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public void Add(Model.PPM_repairclass model)
        {
            dal.Add(model);
        }

        public void Delete(string tb_repairclassId)
        {
            dal.Delete(tb_repairclassId);
        }
    }
}
