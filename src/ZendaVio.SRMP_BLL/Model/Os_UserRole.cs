/*
 * Holds one user role as id, name and remarks strings.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_UserRole（用户角色）
    /// </summary>
    public class Os_UserRole
    {
        public string PdmId { get; set; }
        public string PdmName { get; set; }
        public string Remarks { get; set; }
    }
}
