/*
 * Manages bonus payouts in Pe_AllPrizeExtend together with their department shares in
 * Pe_DepartmentPeizeExtend and their per-teacher amounts in Pe_PopPrize. Readers join prize type,
 * card type, structure and user names. ExportResult also joins each recipient's active card of the
 * payout's card type and, through Os_User.TeacherUnits, their department. UpdateAllMoney sets a
 * payout's AllMoney from its teacher amounts, and Delete removes the three levels starting with
 * the children.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_AllPrizeExtend（奖金发放）
    /// </summary>
    public class Pe_AllPrizeExtend
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Pe_AllPrizeExtend" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>发放及其奖金类别（PrizeNo、PrizeName）与卡类别（TypeName）（where 与 strWhere 相连为条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            // where and strWhere are joined with nothing between them before Where, so the caller
            // supplies any and; conditions may use the joined PrizeName and TypeName, which stay
            // null when the left joins find no type row.
            return DbHelperSQL.Query("select * from (select A.*, P.PrizeNo, P.PrizeName, C.TypeName from Pe_AllPrizeExtend A left join Pe_PrizeType P on P.PrizeNo=A.PrizeTypeId"
                + " left join Pe_CardType C on C.TypeNo=A.CardTypeId) R" + DbHelperSQL.Where(where + strWhere) + " order by PrizeExtendId");
        }

        /// <summary>发放及其奖金类别（PrizeNo、PrizeName）与卡类别（TypeName）</summary>
        public DataSet GetList1(string strWhere)
        {
            return GetResult("", strWhere);
        }

        /// <summary>发放的各部门份额及部门名称</summary>
        public DataSet GetDetail(string strWhere)
        {
            // The left join keeps shares whose DepartmentId names no structure, with StructureName
            // null.
            return DbHelperSQL.Query("select * from (select D.*, S.StructureName from Pe_DepartmentPeizeExtend D left join Os_Structure S on S.StructureNo=D.DepartmentId) R"
                + DbHelperSQL.Where(strWhere) + " order by DepartmentExtendId");
        }

        /// <summary>部门份额（BoonDepartmentId）的教工金额所属的发放</summary>
        public DataSet GetPrizeExtendId(string strWhere)
        {
            // distinct gives one row per payout even when many teacher amounts match.
            return DbHelperSQL.Query("select distinct PrizeExtendId from Pe_PopPrize" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>部门份额的教工、姓名、部门与金额（where 与 strWhere 相连为条件）</summary>
        public DataSet GetD_Detail(string where, string strWhere)
        {
            // Each Pe_PopPrize row reaches its department name through its share: BoonDepartmentId
            // leads to DepartmentExtendId, then DepartmentId leads to StructureNo.
            return DbHelperSQL.Query("select * from (select P.TeacherId, U.Eo_UserName, S.StructureName, P.Money, P.PrizeExtendId, P.BoonDepartmentId from Pe_PopPrize P"
                + " left join Os_User U on U.Eo_UserLog=P.TeacherId left join Pe_DepartmentPeizeExtend D on D.DepartmentExtendId=P.BoonDepartmentId"
                + " left join Os_Structure S on S.StructureNo=D.DepartmentId) R" + DbHelperSQL.Where(where + strWhere) + " order by TeacherId");
        }

        /// <summary>系部部门：行政大类下现有的组织</summary>
        public DataSet GetBuildRecord()
        {
            // History='否' here is the structure's own flag, so closed departments drop out.
            return DbHelperSQL.Query("select S.StructureNo, S.StructureName from Os_Structure S join Os_OrganizationalStructure O on O.OrganizationalStructureNo=S.OrganizationalStructureNo"
                + " where O.Administrator='是' and S.History='否' order by S.StructureNo");
        }

        /// <summary>发放的领取人：教工号、姓名、卡号、金额、所在部门、在职状态、在编状态</summary>
        public DataSet ExportResult(string PrizeExtendId)
        {
            // The card is matched by teacher, by the payout's CardTypeId and by State='是'; a
            // teacher with no such card still appears, with CardNo ''.
            return DbHelperSQL.Query("select P.TeacherId, U.Eo_UserName, ifnull(C.CardNo,'') as CardNo, P.Money, M.DepartmentName, U.Eo_UserState, U.Eo_UserWeave from Pe_PopPrize P"
                + " join Pe_AllPrizeExtend A on A.PrizeExtendId=P.PrizeExtendId left join Os_User U on U.Eo_UserLog=P.TeacherId"
                + " left join Pe_PrizeCard C on C.TeachersNo=P.TeacherId and C.TypeNo=A.CardTypeId and C.State='是'"
                + " left join " + Os_User.TeacherUnits + " M on M.TeachersNo=P.TeacherId where P.PrizeExtendId=? order by P.TeacherId", PrizeExtendId);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Pe_AllPrizeExtend", "PrizeExtendId");
        }

        public void Add(Model.Pe_AllPrizeExtend model)
        {
            // A null AccountTime or Remarks is stored as an empty string.
            DbHelperSQL.ExecuteSql("insert into Pe_AllPrizeExtend (PrizeExtendId, PrizeTypeId, CardTypeId, AllMoney, ExtendMonth, AccountTime, Weave, AuditingState, DepartmentCheck, Remarks)"
                + " values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", model.PrizeExtendId, model.PrizeTypeId, model.CardTypeId, model.AllMoney, model.ExtendMonth,
                model.AccountTime ?? "", model.Weave, model.AuditingState, model.DepartmentCheck, model.Remarks ?? "");
        }

        public void Update(Model.Pe_AllPrizeExtend model)
        {
            // Unlike Add, this passes AccountTime and Remarks unchanged; PrizeExtendId goes last
            // for the where clause.
            DbHelperSQL.ExecuteSql("update Pe_AllPrizeExtend set PrizeTypeId=?, CardTypeId=?, AllMoney=?, ExtendMonth=?, AccountTime=?, Weave=?, AuditingState=?, DepartmentCheck=?, Remarks=?"
                + " where PrizeExtendId=?", model.PrizeTypeId, model.CardTypeId, model.AllMoney, model.ExtendMonth, model.AccountTime, model.Weave,
                model.AuditingState, model.DepartmentCheck, model.Remarks, model.PrizeExtendId);
        }

        /// <summary>发放的总金额重算为其教工金额之和</summary>
        public void UpdateAllMoney(string PrizeExtendId)
        {
            // The id fills both ? marks; amounts of 300 and 200 give AllMoney 500, and a payout
            // with no teacher rows gets 0 through ifnull.
            DbHelperSQL.ExecuteSql("update Pe_AllPrizeExtend set AllMoney=(select ifnull(sum(Money),0) from Pe_PopPrize where PrizeExtendId=?) where PrizeExtendId=?", PrizeExtendId, PrizeExtendId);
        }

        /// <summary>删除发放及其部门份额与教工金额</summary>
        public void Delete(string PrizeExtendId)
        {
            // Teacher amounts and department shares are removed before the payout row, so none is
            // left pointing at a deleted PrizeExtendId.
            DbHelperSQL.ExecuteSql("delete from Pe_PopPrize where PrizeExtendId=?", PrizeExtendId);
            DbHelperSQL.ExecuteSql("delete from Pe_DepartmentPeizeExtend where PrizeExtendId=?", PrizeExtendId);
            DbHelperSQL.ExecuteSql("delete from Pe_AllPrizeExtend where PrizeExtendId=?", PrizeExtendId);
        }
    }
}
