using System.Data;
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
            return DbHelperSQL.Query("select * from (select S.Eo_OpenDivisionId, S.Eo_Rating, S.Eo_Reviews, U.Eo_UserLog, U.Eo_UserName, M.DepartmentName, M.DepartmentId,"
                + " M.TeachingName, M.TeachingId from Eo_SetStaff S join Os_User U on U.Eo_UserId=S.Eo_UserId"
                + " left join " + Os_User.TeacherUnits + " M on M.TeachersNo=U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere) + " order by Eo_UserLog");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Eo_SetStaff", "Eo_SetStaffId");
        }

        public void Add(Model.Eo_SetStaff model)
        {
            DbHelperSQL.ExecuteSql("insert into Eo_SetStaff (Eo_SetStaffId, Eo_UserId, Eo_OpenDivisionId, Eo_Time, Eo_Rating, Eo_Reviews) values (?, ?, ?, ?, ?, ?)",
                model.Eo_SetStaffId, model.Eo_UserId, model.Eo_OpenDivisionId, model.Eo_Time, model.Eo_Rating ?? "", model.Eo_Reviews ?? "");
        }

        /// <summary>评分：Eo_Time 保持不变</summary>
        public void Update(Model.Eo_SetStaff model)
        {
            DbHelperSQL.ExecuteSql("update Eo_SetStaff set Eo_UserId=?, Eo_OpenDivisionId=?, Eo_Rating=?, Eo_Reviews=? where Eo_SetStaffId=?",
                model.Eo_UserId, model.Eo_OpenDivisionId, model.Eo_Rating, model.Eo_Reviews, model.Eo_SetStaffId);
        }

        public void Delete(string Eo_SetStaffId)
        {
            DbHelperSQL.ExecuteSql("delete from Eo_SetStaff where Eo_SetStaffId=?", Eo_SetStaffId);
        }
    }
}
