using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_User（教工用户）
    /// </summary>
    public class Os_User
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_User" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>教工及其所在组织（where 为空或含 where 的完整子句，strWhere 为以 and 连接的条件）</summary>
        public DataSet GetResult(string where, string strWhere)
        {
            string sql = "select distinct Eo_UserLog, Eo_UserName, Eo_UserState from (select U.Eo_UserLog, U.Eo_UserName, U.Eo_UserState,"
                + " U.Eo_UserPopedom, T2.StructureNo, T3.Administrator from Os_User U"
                + " left join Os_StructureTeacher T1 on T1.TeachersNo=U.Eo_UserLog and T1.History='否'"
                + " left join Os_Structure T2 on T2.StructureNo=T1.StructureNo"
                + " left join Os_OrganizationalStructure T3 on T3.OrganizationalStructureNo=T2.OrganizationalStructureNo) R" + where;
            if (strWhere.Trim() != "")
            {
                sql += (where.Trim() == "" ? " where " : " and ") + strWhere;
            }
            return DbHelperSQL.Query(sql + " order by Eo_UserLog");
        }

        /// <summary>教工所在组织：T1 为 Os_StructureTeacher，T2 为 Os_Structure</summary>
        public DataSet GetStructureTeacherResult(string strWhere)
        {
            return DbHelperSQL.Query("select T1.StructureTeacherId, T1.TeachersNo, T1.StructureNo, T2.StructureName from Os_StructureTeacher T1"
                + " join Os_Structure T2 on T2.StructureNo=T1.StructureNo" + DbHelperSQL.Where(strWhere));
        }

        public void Update(Model.Os_User model)
        {
            DbHelperSQL.ExecuteSql("update Os_User set Eo_UserLog=?, Eo_UserName=?, Eo_UserPwd=?, Eo_UserPopedom=?, Eo_UserState=?, Eo_UserWeave=?, Eo_UserRemarks=? where Eo_UserId=?",
                model.Eo_UserLog, model.Eo_UserName, model.Eo_UserPwd, model.Eo_UserPopedom, model.Eo_UserState, model.Eo_UserWeave, model.Eo_UserRemarks, model.Eo_UserId);
        }

        /// <summary>每位教工一行：当前所在部门（Administrator='是'）与教研室（Administrator='教研室'），没有时为空</summary>
        public DataSet GetUserResult(string strWhere)
        {
            string unit = "select T1.TeachersNo, T2.StructureNo, T2.StructureName from Os_StructureTeacher T1"
                + " join Os_Structure T2 on T2.StructureNo=T1.StructureNo"
                + " join Os_OrganizationalStructure T3 on T3.OrganizationalStructureNo=T2.OrganizationalStructureNo"
                + " where T1.History='否' and T3.Administrator=";
            return DbHelperSQL.Query("select * from (select U.Eo_UserLog as TeachersNo,"
                + " ifnull(max(D.StructureName),'') as DepartmentName, ifnull(max(D.StructureNo),'') as DepartmentId,"
                + " ifnull(max(T.StructureName),'') as TeachingName, ifnull(max(T.StructureNo),'') as TeachingId from Os_User U"
                + " left join (" + unit + "'是') D on D.TeachersNo=U.Eo_UserLog"
                + " left join (" + unit + "'教研室') T on T.TeachersNo=U.Eo_UserLog"
                + " group by U.Eo_UserLog) R" + DbHelperSQL.Where(strWhere));
        }
    }
}
