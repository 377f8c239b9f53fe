/*
 * Reads and maintains user roles in Os_UserRole, keyed by PdmId; deleting a role also clears its
 * function links in Os_FunctionCollate, where the role appears as RoleId.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_UserRole（用户角色）
    /// </summary>
    public class Os_UserRole
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_UserRole" + DbHelperSQL.Where(strWhere));
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_UserRole", "PdmId");
        }

        public void Add(Model.Os_UserRole model)
        {
            DbHelperSQL.ExecuteSql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (?, ?, ?)", model.PdmId, model.PdmName, model.Remarks);
        }

        public void Update(Model.Os_UserRole model)
        {
            // PdmId comes last to match the ? in the where clause.
            DbHelperSQL.ExecuteSql("update Os_UserRole set PdmName=?, Remarks=? where PdmId=?", model.PdmName, model.Remarks, model.PdmId);
        }

        /// <summary>删除角色及其功能</summary>
        public void Delete(string PdmId)
        {
            // Links are deleted before the role so that no Os_FunctionCollate row is left naming a
            // PdmId that no longer exists.
            DbHelperSQL.ExecuteSql("delete from Os_FunctionCollate where RoleId=?", PdmId);
            DbHelperSQL.ExecuteSql("delete from Os_UserRole where PdmId=?", PdmId);
        }
    }
}
