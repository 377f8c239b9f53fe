using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_DepartmentPeizeExtend（部门的发放份额）
    /// </summary>
    public class Pe_DepartmentPeizeExtend
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Pe_DepartmentPeizeExtend" + DbHelperSQL.Where(strWhere));
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Pe_DepartmentPeizeExtend", "DepartmentExtendId");
        }

        public void Add(Model.Pe_DepartmentPeizeExtend model)
        {
            DbHelperSQL.ExecuteSql("insert into Pe_DepartmentPeizeExtend (DepartmentExtendId, PrizeExtendId, DepartmentId, AllMoney, AuditingState, AuditingTime, Remarks) values (?, ?, ?, ?, ?, ?, ?)",
                model.DepartmentExtendId, model.PrizeExtendId, model.DepartmentId, model.AllMoney, model.AuditingState, model.AuditingTime ?? "", model.Remarks ?? "");
        }
    }
}
