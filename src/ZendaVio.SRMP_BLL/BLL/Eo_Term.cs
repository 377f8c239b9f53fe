/*
 * Business layer for terms. Listing, adding and updating go through a private DAL.Eo_Term, with
 * conditions and positional values passed through unchanged.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Eo_Term（学期）
    /// </summary>
    public class Eo_Term
    {
        private readonly DAL.Eo_Term dal = new DAL.Eo_Term();

        public DataSet GetList(string strWhere, params object[] values)
        {
            return dal.GetList(strWhere, values);
        }

        public void Add(Model.Eo_Term model)
        {
            dal.Add(model);
        }

        public void Update(Model.Eo_Term model)
        {
            dal.Update(model);
        }
    }
}
