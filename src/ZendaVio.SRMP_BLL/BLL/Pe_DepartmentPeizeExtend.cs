/*
 * Business layer for department payout shares, forwarding every call unchanged to
 * DAL.Pe_DepartmentPeizeExtend. It adds and updates shares, reads lists with one or two condition
 * strings, exports by condition, and passes a DepartmentExtendId to UpdateAllMoney. No delete or
 * id creation is offered.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Pe_DepartmentPeizeExtend（部门的发放份额）
    /// </summary>
    public class Pe_DepartmentPeizeExtend
    {
        private readonly DAL.Pe_DepartmentPeizeExtend dal = new DAL.Pe_DepartmentPeizeExtend();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public void Add(Model.Pe_DepartmentPeizeExtend model)
        {
            dal.Add(model);
        }

        public DataSet GetResult(string where, string strWhere)
        {
            return dal.GetResult(where, strWhere);
        }

        public DataSet GetDetail(string where, string strWhere)
        {
            return dal.GetDetail(where, strWhere);
        }

        public DataSet ExportResult(string strWhere)
        {
            return dal.ExportResult(strWhere);
        }

        public void Update(Model.Pe_DepartmentPeizeExtend model)
        {
            dal.Update(model);
        }

        public void UpdateAllMoney(string DepartmentExtendId)
        {
            dal.UpdateAllMoney(DepartmentExtendId);
        }
    }
}
