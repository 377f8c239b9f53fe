using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_PopPrize（教工的发放金额）
    /// </summary>
    public class Pe_PopPrize
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Pe_PopPrize" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>发放金额及教工姓名（where 与 strWhere 相连为条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            return DbHelperSQL.Query("select * from (select P.*, U.Eo_UserName from Pe_PopPrize P left join Os_User U on U.Eo_UserLog=P.TeacherId) R"
                + DbHelperSQL.Where(where + strWhere) + " order by TeacherId");
        }

        public string CreateExcelId(int i)
        {
            return (long.Parse(DbHelperSQL.NewId("Pe_PopPrize", "PrizeId")) + i).ToString();
        }

        public string Services(string[] teacherId, string[] money, string[] prizeId, string PrizeExtendId, string SpecialPeople, string BoonDepartmentId, int count)
        {
            return DbHelperSQL.InsertRows("Pe_PopPrize", "PrizeId, TeacherId, Money, PrizeExtendId, SpecialPeople, BoonDepartmentId", count,
                i => new object[] { prizeId[i], teacherId[i], decimal.Parse(money[i]), PrizeExtendId, SpecialPeople, BoonDepartmentId });
        }

        public void Update(Model.Pe_PopPrize model)
        {
            DbHelperSQL.ExecuteSql("update Pe_PopPrize set PrizeExtendId=?, TeacherId=?, Money=?, BoonDepartmentId=?, SpecialPeople=?, Remarks=? where PrizeId=?",
                model.PrizeExtendId, model.TeacherId, model.Money, model.BoonDepartmentId, model.SpecialPeople, model.Remarks, model.PrizeId);
        }

        public void Delete(string PrizeId)
        {
            DbHelperSQL.ExecuteSql("delete from Pe_PopPrize where PrizeId=?", PrizeId);
        }
    }
}
