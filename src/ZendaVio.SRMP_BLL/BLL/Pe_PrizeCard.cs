/*
 * Business layer for staff cards, forwarding each call unchanged to DAL.Pe_PrizeCard. Cards are
 * created in batches through Services rather than a single Add, and CreateExcelId takes an int
 * that is passed straight to the DAL.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_PrizeCard（教工的卡）
    /// </summary>
    public class Pe_PrizeCard
    {
        private readonly DAL.Pe_PrizeCard dal = new DAL.Pe_PrizeCard();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetthreeResult(string strWhere)
        {
            return dal.GetthreeResult(strWhere);
        }

        public DataSet GetfiveResult(string strWhere)
        {
            return dal.GetfiveResult(strWhere);
        }

        public string CreateExcelId(int i)
        {
            return dal.CreateExcelId(i);
        }

        /// <summary>
        /// Three arrays share one typeNo and state for the whole batch, together with a count, all
        /// forwarded as is.
        /// </summary>
        public string Services(string[] id, string[] teachersNo, string[] cardNo, string typeNo, string state, int count)
        {
            return dal.Services(id, teachersNo, cardNo, typeNo, state, count);
        }

        public void Update(Model.Pe_PrizeCard model)
        {
            dal.Update(model);
        }

        public void Delete(string Id)
        {
            dal.Delete(Id);
        }

        public DataSet GetRuselt(string strWhere)
        {
            return dal.GetRuselt(strWhere);
        }
    }
}
