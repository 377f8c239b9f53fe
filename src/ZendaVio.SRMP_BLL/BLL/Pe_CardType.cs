/*
 * Business layer for card types, forwarding list, id creation, insert and delete unchanged to
 * DAL.Pe_CardType; Delete takes TypeNo and there is no update method.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_CardType（卡类别）
    /// </summary>
    public class Pe_CardType
    {
        private readonly DAL.Pe_CardType dal = new DAL.Pe_CardType();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Pe_CardType model)
        {
            dal.Add(model);
        }

        public void Delete(string TypeNo)
        {
            dal.Delete(TypeNo);
        }
    }
}
