/*
 * Holds one staff user as eight strings, state and permission fields included, with no parsing or
 * checks; Eo_UserId has the same name as the field in Eo_SetStaff.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_User（教工用户）
    /// </summary>
    public class Os_User
    {
        public string Eo_UserId { get; set; }
        public string Eo_UserLog { get; set; }
        public string Eo_UserName { get; set; }
        public string Eo_UserPwd { get; set; }
        public string Eo_UserPopedom { get; set; }
        public string Eo_UserState { get; set; }
        public string Eo_UserWeave { get; set; }
        public string Eo_UserRemarks { get; set; }
    }
}
