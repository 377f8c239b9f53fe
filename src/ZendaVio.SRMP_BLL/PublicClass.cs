namespace ZendaVio.SRMP_BLL
{
    /// <summary>
    /// 权限判定：即 SRMP.PublicClass（角色功能表 Os_FunctionCollate）
    /// </summary>
    public class PublicClass : global::SRMP.PublicClass
    {
    }
}
