/*
 * Reads, inserts and deletes job rows of a department category in Os_DepartmentJob, sending each
 * statement through DbHelperSQL and listing rows by JobId.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_DepartmentJob（组织大类的职位）
    /// </summary>
    public class Os_DepartmentJob
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_DepartmentJob" + DbHelperSQL.Where(strWhere) + " order by JobId");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_DepartmentJob", "JobId");
        }

        public void Add(Model.Os_DepartmentJob model)
        {
            // Values follow the order of the four ? marks, so a change to the column list must
            // change the argument list in the same way.
            DbHelperSQL.ExecuteSql("insert into Os_DepartmentJob (JobId, JobName, JobState, JobDepartment) values (?, ?, ?, ?)",
                model.JobId, model.JobName, model.JobState, model.JobDepartment);
        }

        public void Delete(string JobId)
        {
            DbHelperSQL.ExecuteSql("delete from Os_DepartmentJob where JobId=?", JobId);
        }
    }
}
