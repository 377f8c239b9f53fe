/*
 * Queries and writes the per-teacher payout rows of Pe_PopPrize. The reads join each row to the
 * teacher's name in Os_User, matched on Eo_UserLog, and to the Department subquery for the current
 * department. Where a month or audit state is needed, they also join the Pe_AllPrizeExtend batch
 * the row belongs to. The caller's condition text goes through DbHelperSQL.Where. Writes insert a
 * whole batch in one statement, or update or delete one row by PrizeId.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_PopPrize（教工的发放金额）
    /// </summary>
    public class Pe_PopPrize
    {
        /// <summary>教工当前的行政部门（M.StructureName）</summary>
        private const string Department = "(select TeachersNo, DepartmentName as StructureName from " + Os_User.TeacherUnits + " D) M";

        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Pe_PopPrize" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>发放金额及教工姓名（where 与 strWhere 相连为条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            // where and strWhere are joined with no separator, so the caller supplies any and
            // between them; when both are blank no where clause is added. The wrapping subquery R
            // lets the condition name Eo_UserName and the payout columns without a table prefix.
            return DbHelperSQL.Query("select * from (select P.*, U.Eo_UserName from Pe_PopPrize P left join Os_User U on U.Eo_UserLog=P.TeacherId) R"
                + DbHelperSQL.Where(where + strWhere) + " order by TeacherId");
        }

        /// <summary>已审核与否（AuditingState）的发放中教工的金额、月份与奖金类别</summary>
        public DataSet GetPrizeRuselt(string strWhere)
        {
            // The inner join drops payouts whose PrizeExtendId has no batch row, while the left
            // join keeps rows with an unknown prize type, whose PrizeName is then null.
            return DbHelperSQL.Query("select * from (select P.PrizeId, P.TeacherId, P.Money, A.ExtendMonth, A.AuditingState, A.PrizeTypeId, T.PrizeName from Pe_PopPrize P"
                + " join Pe_AllPrizeExtend A on A.PrizeExtendId=P.PrizeExtendId left join Pe_PrizeType T on T.PrizeNo=A.PrizeTypeId) R" + DbHelperSQL.Where(strWhere) + " order by ExtendMonth, PrizeId");
        }

        /// <summary>一次发放（Pe_PopPrize.PrizeExtendId）的教工、姓名、所在部门与金额</summary>
        public DataSet GetList1(string strWhere)
        {
            // Unlike the other reads, the condition applies to the joined tables directly, so it
            // refers to them as Pe_PopPrize, U and M; a teacher matching several department rows
            // appears once per match.
            return DbHelperSQL.Query("select Pe_PopPrize.PrizeId, TeacherId, Eo_UserName, StructureName, Money from Pe_PopPrize left join Os_User U on U.Eo_UserLog=Pe_PopPrize.TeacherId"
                + " left join " + Department + " on M.TeachersNo=Pe_PopPrize.TeacherId" + DbHelperSQL.Where(strWhere) + " order by TeacherId");
        }

        /// <summary>教工的发放金额、姓名、所在部门与发放月份</summary>
        public DataSet GetPopExtendResports(string strWhere, params object[] values)
        {
            return DbHelperSQL.Query("select * from (select P.TeacherId, U.Eo_UserName, M.StructureName, P.Money, A.ExtendMonth from Pe_PopPrize P"
                + " join Pe_AllPrizeExtend A on A.PrizeExtendId=P.PrizeExtendId left join Os_User U on U.Eo_UserLog=P.TeacherId"
                + " left join " + Department + " on M.TeachersNo=P.TeacherId) R" + DbHelperSQL.Where(strWhere) + " order by ExtendMonth, TeacherId", values);
        }

        public string CreateExcelId(int i)
        {
            // Gives max(PrizeId)+1+i, so a batch can take its ids before any row is inserted: with
            // a current maximum of 40, i = 0, 1, 2 give 41, 42, 43.
            return DbHelperSQL.NewId("Pe_PopPrize", "PrizeId", i);
        }

        public string Services(string[] teacherId, string[] money, string[] prizeId, string PrizeExtendId, string SpecialPeople, string BoonDepartmentId, int count)
        {
            // Row i takes the i-th entry of each array, so all three must hold at least count
            // entries; decimal.Parse throws on a money text that is not a number while the rows
            // are built, before the insert is sent.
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
