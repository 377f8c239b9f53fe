/*
 * Reads and maintains memberships in Os_StructureTeacher, which link teachers (by login number) to
 * organizations, with History='否' marking a membership that is still current. Member lists for one
 * structure share the Members query text and add their own conditions. Other readers join
 * Os_Structure and Os_OrganizationalStructure for names, and one finds active teachers not yet
 * placed in a given category.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_StructureTeacher（组织成员）
    /// </summary>
    public class Os_StructureTeacher
    {
        /// <summary>
        /// The text ends in an open where T.StructureNo=?, so callers append " and ..." terms and
        /// pass the structure number as the one parameter.
        /// </summary>
        private const string Members = "select U.Eo_UserId, U.Eo_UserLog, U.Eo_UserName, T.Position, U.Eo_UserState, U.Eo_UserWeave, T.AddTime, T.LeaveTime, T.History"
            + " from Os_StructureTeacher T join Os_User U on U.Eo_UserLog=T.TeachersNo where T.StructureNo=?";

        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_StructureTeacher" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>教工的组织经历（使用表名 Os_StructureTeacher）</summary>
        public DataSet GetShenList(string strWhere)
        {
            // Ordering by AddTime lists a teacher's memberships oldest first.
            return DbHelperSQL.Query("select O.OrganizationalStructureName, S.StructureName, Os_StructureTeacher.AddTime, Os_StructureTeacher.LeaveTime, Os_StructureTeacher.History"
                + " from Os_StructureTeacher join Os_Structure S on S.StructureNo=Os_StructureTeacher.StructureNo"
                + " join Os_OrganizationalStructure O on O.OrganizationalStructureNo=S.OrganizationalStructureNo"
                + DbHelperSQL.Where(strWhere) + " order by Os_StructureTeacher.AddTime");
        }

        /// <summary>组织的全部成员（含历史）</summary>
        public DataSet GetResultAllTer(string structureNo, string strWhere)
        {
            // A blank strWhere adds nothing; otherwise it is joined with and, so "T.Position='主任'"
            // gives "... where T.StructureNo=? and T.Position='主任' order by T.AddTime". A null
            // strWhere throws on Trim.
            return DbHelperSQL.Query(Members + (strWhere.Trim() == "" ? "" : " and " + strWhere) + " order by T.AddTime", structureNo);
        }

        /// <summary>组织的当前成员</summary>
        public DataSet GetResultStrTer(string structureNo, string strWhere)
        {
            // Works like GetResultAllTer, but History='否' keeps only current members, and rows are
            // ordered by login number instead of join time.
            return DbHelperSQL.Query(Members + " and T.History='否'" + (strWhere.Trim() == "" ? "" : " and " + strWhere) + " order by U.Eo_UserLog", structureNo);
        }

        /// <summary>教工所在的组织</summary>
        public DataSet GetResult(string strWhere)
        {
            return DbHelperSQL.Query("select T.StructureTeacherId, T.StructureNo, S.StructureName from Os_StructureTeacher T"
                + " join Os_Structure S on S.StructureNo=T.StructureNo" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>可加入该大类组织的教工：在职，且不在该大类的任何组织中</summary>
        public DataSet GetResultSelectionTeacher(string organizationalStructureNo)
        {
            // The subquery collects teachers with a current membership in any structure of the
            // category, and its single ? takes organizationalStructureNo; only users with state
            // '在职' outside that set are returned.
            return DbHelperSQL.Query("select Eo_UserId, Eo_UserLog, Eo_UserName from Os_User where Eo_UserState='在职' and Eo_UserLog not in"
                + " (select T.TeachersNo from Os_StructureTeacher T join Os_Structure S on S.StructureNo=T.StructureNo"
                + " where T.History='否' and S.OrganizationalStructureNo=?) order by Eo_UserLog", organizationalStructureNo);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_StructureTeacher", "StructureTeacherId");
        }

        public void Add(Model.Os_StructureTeacher model)
        {
            DbHelperSQL.ExecuteSql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, Position, AddTime, LeaveTime, History, Remarks) values (?, ?, ?, ?, ?, ?, ?, ?)",
                model.StructureTeacherId, model.TeachersNo, model.StructureNo, model.Position, model.AddTime, model.LeaveTime, model.History, model.Remarks);
        }

        public void Update(Model.Os_StructureTeacher model)
        {
            // StructureTeacherId is passed last to match the ? in the where clause.
            DbHelperSQL.ExecuteSql("update Os_StructureTeacher set TeachersNo=?, StructureNo=?, Position=?, AddTime=?, LeaveTime=?, History=?, Remarks=? where StructureTeacherId=?",
                model.TeachersNo, model.StructureNo, model.Position, model.AddTime, model.LeaveTime, model.History, model.Remarks, model.StructureTeacherId);
        }
    }
}
