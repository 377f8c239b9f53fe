/*
 * Manages teachers' cards in Pe_PrizeCard, each tied to a teacher by TeachersNo and to a card type
 * by TypeNo, with State='是' marking the card that payout exports pick. Readers add type names,
 * teacher details and the teacher's current department from Os_User.TeacherUnits; Services inserts
 * a batch in one statement.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_PrizeCard（教工的卡）
    /// </summary>
    public class Pe_PrizeCard
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Pe_PrizeCard" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>某组织大类（OrganizationalStructureNo）下各组织的在职教工</summary>
        public DataSet GetthreeResult(string strWhere)
        {
            // Only current memberships count, and distinct folds a teacher in several structures
            // of one category into one row.
            return DbHelperSQL.Query("select distinct Eo_UserLog from (select U.Eo_UserLog, S.OrganizationalStructureNo from Os_User U"
                + " join Os_StructureTeacher T on T.TeachersNo=U.Eo_UserLog and T.History='否' join Os_Structure S on S.StructureNo=T.StructureNo) R" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>卡（T9 含卡类别）、持卡教工及其部门：Id、TeachersNo、Eo_UserName、TypeNo、TypeName、CardNo、StructureNo、StructureName、Eo_UserWeave、Eo_UserState、Remarks</summary>
        public DataSet GetfiveResult(string strWhere)
        {
            // StructureNo and StructureName here are the teacher's current department, '' when
            // there is none; left joins keep cards whose teacher or type is missing.
            return DbHelperSQL.Query("select Id, TeachersNo, Eo_UserName, TypeNo, TypeName, CardNo, StructureNo, StructureName, Eo_UserWeave, Eo_UserState, Remarks from"
                + " (select C.*, T.TypeName, U.Eo_UserName, U.Eo_UserWeave, U.Eo_UserState, M.DepartmentId as StructureNo, M.DepartmentName as StructureName"
                + " from Pe_PrizeCard C left join Pe_CardType T on T.TypeNo=C.TypeNo left join Os_User U on U.Eo_UserLog=C.TeachersNo"
                + " left join " + Os_User.TeacherUnits + " M on M.TeachersNo=C.TeachersNo) T9" + DbHelperSQL.Where(strWhere) + " order by TeachersNo, Id");
        }

        /// <summary>卡及其卡类别（T1）</summary>
        public DataSet GetRuselt(string strWhere)
        {
            // The inner join drops cards whose TypeNo matches no type.
            return DbHelperSQL.Query("select C.Id, C.TeachersNo, T1.TypeName, C.CardNo, C.State from Pe_PrizeCard C join Pe_CardType T1 on T1.TypeNo=C.TypeNo"
                + DbHelperSQL.Where(strWhere) + " order by C.Id");
        }

        public string CreateExcelId(int i)
        {
            return DbHelperSQL.NewId("Pe_PrizeCard", "Id", i);
        }

        public string Services(string[] id, string[] teachersNo, string[] cardNo, string typeNo, string state, int count)
        {
            // typeNo and state are shared by every row of the batch, while id, teachersNo and
            // cardNo are indexed per row; Remarks is not set.
            return DbHelperSQL.InsertRows("Pe_PrizeCard", "Id, TeachersNo, CardNo, TypeNo, State", count, i => new object[] { id[i], teachersNo[i], cardNo[i], typeNo, state });
        }

        public void Update(Model.Pe_PrizeCard model)
        {
            // Id is passed last for the where clause.
            DbHelperSQL.ExecuteSql("update Pe_PrizeCard set TeachersNo=?, TypeNo=?, CardNo=?, State=?, Remarks=? where Id=?",
                model.TeachersNo, model.TypeNo, model.CardNo, model.State, model.Remarks, model.Id);
        }

        public void Delete(string Id)
        {
            DbHelperSQL.ExecuteSql("delete from Pe_PrizeCard where Id=?", Id);
        }
    }
}
