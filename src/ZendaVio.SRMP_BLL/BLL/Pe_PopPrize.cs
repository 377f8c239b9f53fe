/*
 * Business layer for staff prize payouts. Each method passes its arguments to a private
 * DAL.Pe_PopPrize and returns its result, without validating or changing anything.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_PopPrize（教工的发放金额）
    /// </summary>
    public class Pe_PopPrize
    {
        private readonly DAL.Pe_PopPrize dal = new DAL.Pe_PopPrize();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// Takes two separate condition strings and passes them on in the same order.
        /// </summary>
        public DataSet GetResult(string where, string strWhere)
        {
            return dal.GetResult(where, strWhere);
        }

        /// <summary>
        /// teacherId, money and prizeId are parallel arrays sent along with count and the three
        /// single IDs, and the DAL's string result is returned as it is.
        /// </summary>
        public string Services(string[] teacherId, string[] money, string[] prizeId, string PrizeExtendId, string SpecialPeople, string BoonDepartmentId, int count)
        {
            return dal.Services(teacherId, money, prizeId, PrizeExtendId, SpecialPeople, BoonDepartmentId, count);
        }

        public void Update(Model.Pe_PopPrize model)
        {
            dal.Update(model);
        }

        public void Delete(string PrizeId)
        {
            dal.Delete(PrizeId);
        }

        public DataSet GetPrizeRuselt(string strWhere)
        {
            return dal.GetPrizeRuselt(strWhere);
        }

        public DataSet GetList1(string strWhere)
        {
            return dal.GetList1(strWhere);
        }

        public DataSet GetPopExtendResports(string strWhere, params object[] values)
        {
            return dal.GetPopExtendResports(strWhere, values);
        }
    }
}
