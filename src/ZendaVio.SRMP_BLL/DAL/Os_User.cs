/*
 * Reads and maintains teacher accounts in Os_User and derives each teacher's current units from
 * memberships. Unit is a query prefix that ends at Administrator= and is completed by a quoted
 * category value and a closing parenthesis. Staff wraps it for administrative departments, and
 * TeacherUnits builds one row per teacher with department and teaching section; Pe_AllPrizeExtend
 * and Pe_PrizeCard also join TeacherUnits. Memberships link to users by login number (Eo_UserLog),
 * while updates, reads and deletes of a user go by Eo_UserId.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_User（教工用户）
    /// </summary>
    public class Os_User
    {
        /// <summary>教工当前所在、某类大类（Administrator=…）下的组织</summary>
        private const string Unit = "select T1.TeachersNo, T2.StructureNo, T2.StructureName from Os_StructureTeacher T1"
            + " join Os_Structure T2 on T2.StructureNo=T1.StructureNo"
            + " join Os_OrganizationalStructure T3 on T3.OrganizationalStructureNo=T2.OrganizationalStructureNo"
            + " where T1.History='否' and T3.Administrator=";

        /// <summary>教工及其当前行政部门（没有时为空）</summary>
        private const string Staff = "(select U.Eo_UserId, U.Eo_UserLog, U.Eo_UserName, ifnull(D.StructureName,'') as StructureName, U.Eo_UserState,"
            + " U.Eo_UserWeave, U.Eo_UserRemarks from Os_User U left join (" + Unit + "'是') D on D.TeachersNo=U.Eo_UserLog) R";

        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_User" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>教工及其所在组织（where 为空或含 where 的完整子句，strWhere 为以 and 连接的条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            // The inner query keeps all users by left-joining their current memberships
            // (History='否'), so its StructureNo, Administrator and Eo_UserPopedom columns can be
            // named in where or strWhere; distinct then folds a user with several matching
            // memberships into one row.
            string sql = "select distinct Eo_UserLog, Eo_UserName, Eo_UserState from (select U.Eo_UserLog, U.Eo_UserName, U.Eo_UserState,"
                + " U.Eo_UserPopedom, T2.StructureNo, T3.Administrator from Os_User U"
                + " left join Os_StructureTeacher T1 on T1.TeachersNo=U.Eo_UserLog and T1.History='否'"
                + " left join Os_Structure T2 on T2.StructureNo=T1.StructureNo"
                + " left join Os_OrganizationalStructure T3 on T3.OrganizationalStructureNo=T2.OrganizationalStructureNo) R" + where;
            if (strWhere.Trim() != "")
            {
                // Picks the keyword that keeps the clause valid: with where blank and strWhere
                // "Eo_UserState='在职'", the text becomes "R where Eo_UserState='在职'"; with where "
                // where StructureNo='x'", it becomes "... and Eo_UserState='在职'". strWhere must
                // not be null.
                sql += (where.Trim() == "" ? " where " : " and ") + strWhere;
            }
            return DbHelperSQL.Query(sql + " order by Eo_UserLog");
        }

        /// <summary>组织（StructureNo）的教工及其任职是否已成历史（History）</summary>
        public DataSet GetDepartmentPeople(string strWhere)
        {
            // A teacher appears once per membership, current or past, so conditions on StructureNo
            // and History pick out the people of one structure.
            return DbHelperSQL.Query("select * from (select U.Eo_UserLog, U.Eo_UserName, U.Eo_UserWeave, U.Eo_UserState, T.StructureNo, T.History from Os_User U"
                + " join Os_StructureTeacher T on T.TeachersNo=U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        /// <summary>教工所在组织：T1 为 Os_StructureTeacher，T2 为 Os_Structure</summary>
        public DataSet GetStructureTeacherResult(string strWhere)
        {
            return DbHelperSQL.Query("select T1.StructureTeacherId, T1.TeachersNo, T1.StructureNo, T2.StructureName from Os_StructureTeacher T1"
                + " join Os_Structure T2 on T2.StructureNo=T1.StructureNo" + DbHelperSQL.Where(strWhere));
        }

        public void Update(Model.Os_User model)
        {
            // Eo_UserId is the last argument, matching the ? in the where clause; every other
            // column, the password included, is overwritten from the model.
            DbHelperSQL.ExecuteSql("update Os_User set Eo_UserLog=?, Eo_UserName=?, Eo_UserPwd=?, Eo_UserPopedom=?, Eo_UserState=?, Eo_UserWeave=?, Eo_UserRemarks=? where Eo_UserId=?",
                model.Eo_UserLog, model.Eo_UserName, model.Eo_UserPwd, model.Eo_UserPopedom, model.Eo_UserState, model.Eo_UserWeave, model.Eo_UserRemarks, model.Eo_UserId);
        }

        /// <summary>每位教工一行：当前所在部门（Administrator='是'）与教研室（Administrator='教研室'），没有时为空</summary>
        internal const string TeacherUnits = "(select U.Eo_UserLog as TeachersNo,"
            + " ifnull(max(D.StructureName),'') as DepartmentName, ifnull(max(D.StructureNo),'') as DepartmentId,"
            + " ifnull(max(T.StructureName),'') as TeachingName, ifnull(max(T.StructureNo),'') as TeachingId from Os_User U"
            + " left join (" + Unit + "'是') D on D.TeachersNo=U.Eo_UserLog"
            + " left join (" + Unit + "'教研室') T on T.TeachersNo=U.Eo_UserLog"
            + " group by U.Eo_UserLog)";

        public DataSet GetUserResult(string strWhere)
        {
            // TeacherUnits groups by login number, so each teacher gives one row; max picks one
            // name and number when several current units match, and ifnull turns a missing unit
            // into an empty string.
            return DbHelperSQL.Query("select * from " + TeacherUnits + " R" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>教工及其部门、教研室（DepartmentId、TeachingId 可作条件）</summary>
        public DataSet GetUserDpResult(string strWhere)
        {
            // The inner join to TeacherUnits keeps each user who has a login number, and
            // conditions can test DepartmentId or TeachingId directly; for example,
            // DepartmentId='' finds teachers with no current department.
            return DbHelperSQL.Query("select * from (select U.Eo_UserId, U.Eo_UserLog, U.Eo_UserName, U.Eo_UserState, M.DepartmentId, M.DepartmentName, M.TeachingId, M.TeachingName"
                + " from Os_User U join " + TeacherUnits + " M on M.TeachersNo=U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        public Model.Os_User GetModel(string Eo_UserId)
        {
            DataSet ds = DbHelperSQL.Query("select * from Os_User where Eo_UserId=?", Eo_UserId);
            // An unknown id gives null rather than an exception.
            if (ds.Tables[0].Rows.Count == 0) return null;
            DataRow row = ds.Tables[0].Rows[0];
            // DBNull values become empty strings through ToString, so no property of the returned
            // model is null.
            return new Model.Os_User
            {
                Eo_UserId = row["Eo_UserId"].ToString(), Eo_UserLog = row["Eo_UserLog"].ToString(), Eo_UserName = row["Eo_UserName"].ToString(),
                Eo_UserPwd = row["Eo_UserPwd"].ToString(), Eo_UserPopedom = row["Eo_UserPopedom"].ToString(), Eo_UserState = row["Eo_UserState"].ToString(),
                Eo_UserWeave = row["Eo_UserWeave"].ToString(), Eo_UserRemarks = row["Eo_UserRemarks"].ToString()
            };
        }

        /// <summary>教工列表及其行政部门</summary>
        public DataSet GetTList(string strWhere)
        {
            // Staff left-joins the administrative unit, so teachers with none still appear, with
            // StructureName ''.
            return DbHelperSQL.Query("select Eo_UserId, Eo_UserLog, Eo_UserName, StructureName, Eo_UserState, Eo_UserWeave from " + Staff + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        /// <summary>导出用：教工号、教师名称、行政部门、教师状态、教师编制、备注</summary>
        public DataSet GetTTList(string strWhere)
        {
            // Uses the same source as GetTList but drops Eo_UserId and adds remarks, giving the
            // export's column order.
            return DbHelperSQL.Query("select Eo_UserLog, Eo_UserName, StructureName, Eo_UserState, Eo_UserWeave, Eo_UserRemarks from " + Staff + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_User", "Eo_UserId");
        }

        /// <summary>批量导入的第 i 个编号（导入前生成）</summary>
        public string CreateExcelId(int i)
        {
            return DbHelperSQL.NewId("Os_User", "Eo_UserId", i);
        }

        public void Add(Model.Os_User model)
        {
            DbHelperSQL.ExecuteSql("insert into Os_User (Eo_UserId, Eo_UserLog, Eo_UserName, Eo_UserPwd, Eo_UserPopedom, Eo_UserState, Eo_UserWeave, Eo_UserRemarks) values (?, ?, ?, ?, ?, ?, ?, ?)",
                model.Eo_UserId, model.Eo_UserLog, model.Eo_UserName, model.Eo_UserPwd, model.Eo_UserPopedom, model.Eo_UserState, model.Eo_UserWeave, model.Eo_UserRemarks);
        }

        /// <summary>一次插入 count 位教工（一条语句），成功返回 "1"</summary>
        public string Services(string[] id, string[] log, string[] name, string[] state, string[] weave, string[] remarks, int count)
        {
            // Eo_UserPwd and Eo_UserPopedom are not in the column list, so this call gives new
            // rows no password or permission value; each array must hold an entry for every index
            // the lambda is asked for.
            return DbHelperSQL.InsertRows("Os_User", "Eo_UserId, Eo_UserLog, Eo_UserName, Eo_UserState, Eo_UserWeave, Eo_UserRemarks", count,
                i => new object[] { id[i], log[i], name[i], state[i], weave[i], remarks[i] });
        }

        public void Delete(string Eo_UserId)
        {
            DbHelperSQL.ExecuteSql("delete from Os_User where Eo_UserId=?", Eo_UserId);
        }
    }
}
