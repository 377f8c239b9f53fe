/*
 * Data access for open courses. The list queries build on the WithLecturer fragment, which
 * left-joins each course to its lecturer in Os_User, and differ in what else they join and how
 * they sort. Every filter comes from the caller and is appended through DbHelperSQL.Where. Writes
 * bind values to positional ? placeholders in column order, and Delete removes dependent rows
 * before the course itself.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Eo_OpenDivision（公开课）
    /// </summary>
    public class Eo_OpenDivision
    {
        /// <summary>公开课（O）及开课教师（U）</summary>
        private const string WithLecturer = " from Eo_OpenDivision O left join Os_User U on U.Eo_UserId=O.Eo_OpenDivisionTer";

        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Eo_OpenDivision" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>公开课、学期（T12）、开课教师及其部门与教研室</summary>
        public DataSet GetOpenDivisionResult(string strWhere)
        {
            // The inner query R gathers each course with its lecturer name and the department and
            // teaching group from Os_User.TeacherUnits, matched on the lecturer's Eo_UserLog. The
            // outer inner join to Eo_Term drops any course whose Eo_TermId has no term row. The
            // condition applies to the outer query, so it may name R and T12 columns. Sorting by
            // id after time keeps courses at the same time in a fixed order.
            return DbHelperSQL.Query("select R.*, T12.Eo_TermName from (select O.*, U.Eo_UserName, M.DepartmentName, M.DepartmentId, M.TeachingName, M.TeachingId" + WithLecturer
                + " left join " + Os_User.TeacherUnits + " M on M.TeachersNo=U.Eo_UserLog) R"
                + " join Eo_Term T12 on T12.Eo_TermId=R.Eo_TermId" + DbHelperSQL.Where(strWhere) + " order by R.Eo_OpenDivisionTime, R.Eo_OpenDivisionId");
        }

        /// <summary>听课教师（T3 为 Eo_SetStaff）所听的公开课及其评分</summary>
        public DataSet GetRuselt(string strWhere)
        {
            // The inner join to Eo_SetStaff yields one row per staff record on a course and omits
            // courses with none; the left join keeps courses whose lecturer id matches no user,
            // with a null name.
            return DbHelperSQL.Query("select O.Eo_OpenDivisionId, O.Eo_OpenDivisionName, U.Eo_UserName, O.Eo_OpenDivisionPlace, O.Eo_OpenDivisionTime, O.Eo_OpenDivisionType,"
                + " T3.Eo_Rating, T3.Eo_Reviews from Eo_OpenDivision O join Eo_SetStaff T3 on T3.Eo_OpenDivisionId=O.Eo_OpenDivisionId"
                + " left join Os_User U on U.Eo_UserId=O.Eo_OpenDivisionTer" + DbHelperSQL.Where(strWhere) + " order by O.Eo_OpenDivisionTime");
        }

        public DataSet GetUpPlanResult(string strWhere)
        {
            // Wrapping the join in R lets the condition and ORDER BY name Eo_UserName and course
            // columns without table prefixes.
            return DbHelperSQL.Query("select * from (select O.*, U.Eo_UserName" + WithLecturer + ") R" + DbHelperSQL.Where(strWhere) + " order by Eo_OpenDivisionTime");
        }

        public Model.Eo_OpenDivision GetModel(string Eo_OpenDivisionId)
        {
            DataSet ds = DbHelperSQL.Query("select * from Eo_OpenDivision where Eo_OpenDivisionId=?", Eo_OpenDivisionId);
            // No matching row yields null, so callers must check before use.
            if (ds.Tables[0].Rows.Count == 0) return null;
            DataRow row = ds.Tables[0].Rows[0];
            // Each column is converted with ToString, so a database null becomes an empty string,
            // and Eo_OpenDivisionTime and Eo_ClassNum arrive as text.
            return new Model.Eo_OpenDivision
            {
                Eo_OpenDivisionId = row["Eo_OpenDivisionId"].ToString(), Eo_OpenDivisionName = row["Eo_OpenDivisionName"].ToString(),
                Eo_OpenDivisionPlace = row["Eo_OpenDivisionPlace"].ToString(), Eo_OpenDivisionTer = row["Eo_OpenDivisionTer"].ToString(),
                Eo_OpenDivisionType = row["Eo_OpenDivisionType"].ToString(), Eo_OpenDivisionTime = row["Eo_OpenDivisionTime"].ToString(),
                Eo_ClassNum = row["Eo_ClassNum"].ToString(), Eo_TermId = row["Eo_TermId"].ToString()
            };
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Eo_OpenDivision", "Eo_OpenDivisionId");
        }

        public void Add(Model.Eo_OpenDivision model)
        {
            DbHelperSQL.ExecuteSql("insert into Eo_OpenDivision (Eo_OpenDivisionId, Eo_OpenDivisionName, Eo_OpenDivisionPlace, Eo_OpenDivisionTer, Eo_OpenDivisionType,"
                + " Eo_OpenDivisionTime, Eo_ClassNum, Eo_TermId) values (?, ?, ?, ?, ?, ?, ?, ?)", model.Eo_OpenDivisionId, model.Eo_OpenDivisionName, model.Eo_OpenDivisionPlace,
                model.Eo_OpenDivisionTer, model.Eo_OpenDivisionType, model.Eo_OpenDivisionTime, model.Eo_ClassNum, model.Eo_TermId);
        }

        public void Update(Model.Eo_OpenDivision model)
        {
            // Eo_OpenDivisionId is bound last to match the final placeholder in the WHERE clause.
            DbHelperSQL.ExecuteSql("update Eo_OpenDivision set Eo_OpenDivisionName=?, Eo_OpenDivisionPlace=?, Eo_OpenDivisionTer=?, Eo_OpenDivisionType=?,"
                + " Eo_OpenDivisionTime=?, Eo_ClassNum=?, Eo_TermId=? where Eo_OpenDivisionId=?", model.Eo_OpenDivisionName, model.Eo_OpenDivisionPlace,
                model.Eo_OpenDivisionTer, model.Eo_OpenDivisionType, model.Eo_OpenDivisionTime, model.Eo_ClassNum, model.Eo_TermId, model.Eo_OpenDivisionId);
        }

        /// <summary>删除公开课及其听课教师与教案</summary>
        public void Delete(string Eo_OpenDivisionId)
        {
            // Staff rows and files keyed to this course go first, then the course row, so none are
            // left pointing at a deleted course.
            DbHelperSQL.ExecuteSql("delete from Eo_SetStaff where Eo_OpenDivisionId=?", Eo_OpenDivisionId);
            DbHelperSQL.ExecuteSql("delete from Eo_File where Eo_OpenDivision=?", Eo_OpenDivisionId);
            DbHelperSQL.ExecuteSql("delete from Eo_OpenDivision where Eo_OpenDivisionId=?", Eo_OpenDivisionId);
        }
    }
}
