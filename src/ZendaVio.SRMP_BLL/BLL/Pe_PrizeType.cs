/*
 * Business layer for prize types. Listing, ID creation, insert and delete are forwarded unchanged
 * to a private DAL.Pe_PrizeType, and there is no update operation.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_PrizeType（奖金类别）
    /// </summary>
    public class Pe_PrizeType
    {
        private readonly DAL.Pe_PrizeType dal = new DAL.Pe_PrizeType();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Pe_PrizeType model)
        {
            dal.Add(model);
        }

        public void Delete(string PrizeNo)
        {
            dal.Delete(PrizeNo);
        }
    }
}
