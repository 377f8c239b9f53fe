/*
 * Business layer for bonus payouts that forwards each call unchanged to DAL.Pe_AllPrizeExtend.
 * Besides add, update and delete it offers several list reads, some taking two condition strings.
 * It also has an export keyed by payout id, a build-record read with no filter, and
 * UpdateAllMoney, which passes a payout id to the DAL.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_AllPrizeExtend（奖金发放）
    /// </summary>
    public class Pe_AllPrizeExtend
    {
        private readonly DAL.Pe_AllPrizeExtend dal = new DAL.Pe_AllPrizeExtend();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetResult(string where, string strWhere)
        {
            return dal.GetResult(where, strWhere);
        }

        public DataSet GetDetail(string strWhere)
        {
            return dal.GetDetail(strWhere);
        }

        public DataSet GetPrizeExtendId(string strWhere)
        {
            return dal.GetPrizeExtendId(strWhere);
        }

        public DataSet GetD_Detail(string where, string strWhere)
        {
            return dal.GetD_Detail(where, strWhere);
        }

        public DataSet GetBuildRecord()
        {
            return dal.GetBuildRecord();
        }

        public DataSet ExportResult(string PrizeExtendId)
        {
            return dal.ExportResult(PrizeExtendId);
        }

        public void Add(Model.Pe_AllPrizeExtend model)
        {
            dal.Add(model);
        }

        public void Update(Model.Pe_AllPrizeExtend model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// Only the id is passed; which amounts change is decided below this layer.
        /// </summary>
        public void UpdateAllMoney(string PrizeExtendId)
        {
            dal.UpdateAllMoney(PrizeExtendId);
        }

        public void Delete(string PrizeExtendId)
        {
            dal.Delete(PrizeExtendId);
        }

        public DataSet GetList1(string strWhere)
        {
            return dal.GetList1(strWhere);
        }
    }
}
