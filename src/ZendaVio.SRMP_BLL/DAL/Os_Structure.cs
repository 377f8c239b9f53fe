/*
 * Reads and maintains organizations in Os_Structure, joining them to their category in
 * Os_OrganizationalStructure and to members in Os_StructureTeacher and Os_User. Several readers
 * keep only structures whose category has Administrator='是', the administrative departments.
 * Filters arrive as raw SQL condition text placed after the joins, so they may name the table
 * aliases each query uses.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_Structure（组织）
    /// </summary>
    public class Os_Structure
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_Structure" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>行政部门（Administrator='是' 的大类下的组织），strWhere 以 and 开头</summary>
        public DataSet GetList1(string strWhere)
        {
            // strWhere is pasted between the Administrator test and order by with no space added,
            // so it needs its own leading space; an empty string lists every administrative
            // structure.
            return DbHelperSQL.Query("select S.* from Os_Structure S join Os_OrganizationalStructure O on O.OrganizationalStructureNo=S.OrganizationalStructureNo"
                + " where O.Administrator='是' " + strWhere + " order by S.StructureNo");
        }

        /// <summary>组织成员：T3 为 Os_StructureTeacher，教工字段以 Teacher* 命名</summary>
        public DataSet GetReuslt(string strWhere)
        {
            // Members are matched by login number (Eo_UserLog = TeachersNo), not by Eo_UserId, and
            // T2 columns such as OrganizationalStructureNo can be used in strWhere to limit the
            // list to one category.
            return DbHelperSQL.Query("select T3.StructureTeacherId, U.Eo_UserLog as TeacherNo, U.Eo_UserName as TeacherName, U.Eo_UserState as TeacherState,"
                + " U.Eo_UserWeave as TeacherWeave, U.Eo_UserRemarks, T3.Position, T3.AddTime, T3.LeaveTime, T3.History, T2.StructureName, T2.OrganizationalStructureNo"
                + " from Os_StructureTeacher T3 join Os_User U on U.Eo_UserLog=T3.TeachersNo join Os_Structure T2 on T2.StructureNo=T3.StructureNo"
                + DbHelperSQL.Where(strWhere) + " order by U.Eo_UserLog");
        }

        /// <summary>组织及其大类：T1 为 Os_Structure</summary>
        public DataSet GetResultStructure(string strWhere)
        {
            // The inner join drops structures whose OrganizationalStructureNo matches no category.
            return DbHelperSQL.Query("select T1.StructureNo, T1.StructureName, T1.OrganizationalStructureNo, T2.OrganizationalStructureName, T1.Established, T1.EndTime,"
                + " T1.History, T1.Remarks from Os_Structure T1 join Os_OrganizationalStructure T2 on T2.OrganizationalStructureNo=T1.OrganizationalStructureNo"
                + DbHelperSQL.Where(strWhere) + " order by T1.StructureNo");
        }

        /// <summary>行政部门（Administrator='是' 的大类下的组织）</summary>
        public DataSet GetShenStructure(string strWhere)
        {
            // The Administrator test sits in the join condition; with an inner join this filters
            // the same way as a where term, which leaves strWhere free for its own conditions.
            return DbHelperSQL.Query("select Os_Structure.StructureNo, Os_Structure.StructureName from Os_Structure join Os_OrganizationalStructure"
                + " on Os_OrganizationalStructure.OrganizationalStructureNo=Os_Structure.OrganizationalStructureNo and Os_OrganizationalStructure.Administrator='是'"
                + DbHelperSQL.Where(strWhere) + " order by Os_Structure.StructureNo");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_Structure", "StructureNo");
        }

        public void Add(Model.Os_Structure model)
        {
            DbHelperSQL.ExecuteSql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, Established, EndTime, History, Remarks) values (?, ?, ?, ?, ?, ?, ?)",
                model.StructureNo, model.StructureName, model.OrganizationalStructureNo, model.Established, model.EndTime, model.History, model.Remarks);
        }

        public void Update(Model.Os_Structure model)
        {
            // StructureNo is the last argument because its ? is in the where clause; this update
            // never changes the key itself.
            DbHelperSQL.ExecuteSql("update Os_Structure set StructureName=?, OrganizationalStructureNo=?, Established=?, EndTime=?, History=?, Remarks=? where StructureNo=?",
                model.StructureName, model.OrganizationalStructureNo, model.Established, model.EndTime, model.History, model.Remarks, model.StructureNo);
        }

        public void Delete(string StructureNo)
        {
            DbHelperSQL.ExecuteSql("delete from Os_Structure where StructureNo=?", StructureNo);
        }
    }
}
