/*
 * Handles one department's share of a bonus payout, linked to its payout by PrizeExtendId and to
 * teacher amounts in Pe_PopPrize by BoonDepartmentId. Readers add payout, prize type and card type
 * details or teacher names. UpdateAllMoney recomputes the share from its teacher amounts and then
 * the payout total from all its shares.
 */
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

        /// <summary>部门份额（Tdp）及其发放的月份、到账日期、编制、奖金类别与卡类别（where 与 strWhere 相连为条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            // The inner join to Pe_AllPrizeExtend drops shares whose payout row is gone; where and
            // strWhere are concatenated with no separator, so the caller adds the and.
            return DbHelperSQL.Query("select * from (select Tdp.*, A.ExtendMonth, A.AccountTime, A.Weave, P.PrizeName, C.TypeName from Pe_DepartmentPeizeExtend Tdp"
                + " join Pe_AllPrizeExtend A on A.PrizeExtendId=Tdp.PrizeExtendId left join Pe_PrizeType P on P.PrizeNo=A.PrizeTypeId"
                + " left join Pe_CardType C on C.TypeNo=A.CardTypeId) R" + DbHelperSQL.Where(where + strWhere) + " order by DepartmentExtendId");
        }

        /// <summary>部门份额（Tdp）的教工金额及姓名（where 与 strWhere 相连为条件）</summary>
        public DataSet GetDetail(string where, string strWhere)
        {
            // Conditions may use Tdp columns such as PrizeExtendId or DepartmentExtendId; teachers
            // missing from Os_User still appear, with a null name.
            return DbHelperSQL.Query("select P.PrizeId, P.TeacherId, U.Eo_UserName, P.Money from Pe_PopPrize P join Pe_DepartmentPeizeExtend Tdp on Tdp.DepartmentExtendId=P.BoonDepartmentId"
                + " left join Os_User U on U.Eo_UserLog=P.TeacherId" + DbHelperSQL.Where(where + strWhere) + " order by P.TeacherId");
        }

        /// <summary>部门份额（Tdp）的教工号与金额</summary>
        public DataSet ExportResult(string strWhere)
        {
            // Returns only teacher number and amount, ordered by teacher number.
            return DbHelperSQL.Query("select P.TeacherId, P.Money from Pe_PopPrize P join Pe_DepartmentPeizeExtend Tdp on Tdp.DepartmentExtendId=P.BoonDepartmentId"
                + DbHelperSQL.Where(strWhere) + " order by P.TeacherId");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Pe_DepartmentPeizeExtend", "DepartmentExtendId");
        }

        public void Add(Model.Pe_DepartmentPeizeExtend model)
        {
            // A null AuditingTime or Remarks is stored as an empty string; Update passes them
            // unchanged.
            DbHelperSQL.ExecuteSql("insert into Pe_DepartmentPeizeExtend (DepartmentExtendId, PrizeExtendId, DepartmentId, AllMoney, AuditingState, AuditingTime, Remarks) values (?, ?, ?, ?, ?, ?, ?)",
                model.DepartmentExtendId, model.PrizeExtendId, model.DepartmentId, model.AllMoney, model.AuditingState, model.AuditingTime ?? "", model.Remarks ?? "");
        }

        public void Update(Model.Pe_DepartmentPeizeExtend model)
        {
            DbHelperSQL.ExecuteSql("update Pe_DepartmentPeizeExtend set PrizeExtendId=?, DepartmentId=?, AllMoney=?, AuditingState=?, AuditingTime=?, Remarks=? where DepartmentExtendId=?",
                model.PrizeExtendId, model.DepartmentId, model.AllMoney, model.AuditingState, model.AuditingTime, model.Remarks, model.DepartmentExtendId);
        }

        /// <summary>部门份额的金额重算为其教工金额之和，其发放的总金额重算为各部门份额之和</summary>
        public void UpdateAllMoney(string DepartmentExtendId)
        {
            // Teacher amounts of 300 and 200 under this share give AllMoney 500; a share with no
            // teacher amounts gets 0.
            DbHelperSQL.ExecuteSql("update Pe_DepartmentPeizeExtend set AllMoney=(select ifnull(sum(Money),0) from Pe_PopPrize where BoonDepartmentId=?) where DepartmentExtendId=?", DepartmentExtendId, DepartmentExtendId);
            // This must run after the first statement so that the share's new amount is in the
            // sum; shares of 500 and 300 give the payout 800. The where subquery finds the payout
            // that owns this share.
            DbHelperSQL.ExecuteSql("update Pe_AllPrizeExtend A set AllMoney=(select sum(D.AllMoney) from Pe_DepartmentPeizeExtend D where D.PrizeExtendId=A.PrizeExtendId)"
                + " where A.PrizeExtendId=(select PrizeExtendId from Pe_DepartmentPeizeExtend where DepartmentExtendId=?)", DepartmentExtendId);
        }
    }
}
