/*
 * Links a role id to a function number under the key ConstrastId, all as strings.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_FunctionCollate（角色功能）
    /// </summary>
    public class Os_FunctionCollate
    {
        public string ConstrastId { get; set; }
        public string RoleId { get; set; }
        public string FunctionNum { get; set; }
    }
}
