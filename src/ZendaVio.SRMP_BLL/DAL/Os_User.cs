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
