/*
 * Data access for Eo_SetStaff rows, which link a user to an Eo_OpenDivision with a rating and a
 * review. It reads them as is, joined to users and their department and teaching units, and as a
 * per-user term report counting open lessons attended and given. Writes use explicit column lists.
 */
using System.Data;
using System.Linq;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Eo_SetStaff（听课教师及其评分）
    /// </summary>
    public class Eo_SetStaff
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Eo_SetStaff" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>公开课的听课教师、其部门与教研室、评分与评语</summary>
        public DataSet GetSetStaffLook(string strWhere)
        {
            // The inner join drops rows whose user is missing, while the left join to the teacher
            // units keeps users who have none, with null department fields.
            return DbHelperSQL.Query("select * from (select S.Eo_OpenDivisionId, S.Eo_Rating, S.Eo_Reviews, U.Eo_UserLog, U.Eo_UserName, M.DepartmentName, M.DepartmentId,"
                + " M.TeachingName, M.TeachingId from Eo_SetStaff S join Os_User U on U.Eo_UserId=S.Eo_UserId"
                + " left join " + Os_User.TeacherUnits + " M on M.TeachersNo=U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        /// <summary>每位教工一行：某学期听公开课、听非公开课与开公开课的次数，及其部门与教研室</summary>
        public DataSet GetReport(string termId, string strWhere, params object[] values)
        {
            // Listened stops right after Eo_OpenDivisionType, so appending ='公开课') or <>'公开课')
            // completes two subqueries; a row with a null type is counted in neither.
            const string Listened = "(select count(*) from Eo_SetStaff S join Eo_OpenDivision O on O.Eo_OpenDivisionId=S.Eo_OpenDivisionId"
                + " where S.Eo_UserId=U.Eo_UserId and O.Eo_TermId=? and O.Eo_OpenDivisionType";
            // Each of the three ? marks before strWhere takes termId, so the values array is
            // termId three times followed by the caller's values. The inner join keeps only users
            // who have a matching unit row.
            return DbHelperSQL.Query("select * from (select U.Eo_UserId, M.TeachersNo, U.Eo_UserName, U.Eo_UserState, M.DepartmentName, M.DepartmentId, M.TeachingName, M.TeachingId,"
                + " " + Listened + "='公开课') as 听公开课次数, " + Listened + "<>'公开课') as 听非公开课次数,"
                + " (select count(*) from Eo_OpenDivision O where O.Eo_OpenDivisionTer=U.Eo_UserId and O.Eo_TermId=? and O.Eo_OpenDivisionType='公开课') as 开课次数"
                + " from Os_User U join " + Os_User.TeacherUnits + " M on M.TeachersNo=U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere) + " order by TeachersNo", new object[] { termId, termId, termId }.Concat(values).ToArray());
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Eo_SetStaff", "Eo_SetStaffId");
        }

        public void Add(Model.Eo_SetStaff model)
        {
            // A null rating or review is stored as an empty string.
            DbHelperSQL.ExecuteSql("insert into Eo_SetStaff (Eo_SetStaffId, Eo_UserId, Eo_OpenDivisionId, Eo_Time, Eo_Rating, Eo_Reviews) values (?, ?, ?, ?, ?, ?)",
                model.Eo_SetStaffId, model.Eo_UserId, model.Eo_OpenDivisionId, model.Eo_Time, model.Eo_Rating ?? "", model.Eo_Reviews ?? "");
        }

        /// <summary>评分：Eo_Time 保持不变</summary>
        public void Update(Model.Eo_SetStaff model)
        {
            // Unlike Add, this passes a null rating or review on without turning it into an empty
            // string.
            DbHelperSQL.ExecuteSql("update Eo_SetStaff set Eo_UserId=?, Eo_OpenDivisionId=?, Eo_Rating=?, Eo_Reviews=? where Eo_SetStaffId=?",
                model.Eo_UserId, model.Eo_OpenDivisionId, model.Eo_Rating, model.Eo_Reviews, model.Eo_SetStaffId);
        }

        public void Delete(string Eo_SetStaffId)
        {
            DbHelperSQL.ExecuteSql("delete from Eo_SetStaff where Eo_SetStaffId=?", Eo_SetStaffId);
        }
    }
}
