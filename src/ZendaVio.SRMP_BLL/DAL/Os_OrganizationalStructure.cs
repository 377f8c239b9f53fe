/*
 * Reads, inserts and deletes organization categories in Os_OrganizationalStructure, the parent
 * table whose OrganizationalStructureNo groups the rows of Os_Structure.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Os_OrganizationalStructure（组织大类）
    /// </summary>
    public class Os_OrganizationalStructure
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Os_OrganizationalStructure" + DbHelperSQL.Where(strWhere));
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Os_OrganizationalStructure", "OrganizationalStructureNo");
        }

        public void Add(Model.Os_OrganizationalStructure model)
        {
            // Administrator holds the text that other queries match on: '是' marks an
            // administrative category and '教研室' a teaching-section category, so any other value
            // drops out of those joins.
            DbHelperSQL.ExecuteSql("insert into Os_OrganizationalStructure (OrganizationalStructureNo, OrganizationalStructureName, Administrator, Remarks) values (?, ?, ?, ?)",
                model.OrganizationalStructureNo, model.OrganizationalStructureName, model.Administrator, model.Remarks);
        }

        public void Delete(string OrganizationalStructureNo)
        {
            DbHelperSQL.ExecuteSql("delete from Os_OrganizationalStructure where OrganizationalStructureNo=?", OrganizationalStructureNo);
        }
    }
}
