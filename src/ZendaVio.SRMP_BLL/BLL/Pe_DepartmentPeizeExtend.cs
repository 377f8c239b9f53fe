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
    }
}
