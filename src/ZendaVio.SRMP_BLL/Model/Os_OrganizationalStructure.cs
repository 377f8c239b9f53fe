/*
 * Holds one organization category: its number, name, administrator and remarks, all as strings
 * with no checks.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_OrganizationalStructure（组织大类）
    /// </summary>
    public class Os_OrganizationalStructure
    {
        public string OrganizationalStructureNo { get; set; }
        public string OrganizationalStructureName { get; set; }
        public string Administrator { get; set; }
        public string Remarks { get; set; }
    }
}
