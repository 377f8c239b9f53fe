/*
 * Holds one listening teacher's rating of an open class; Eo_Time is a non-nullable DateTime, so a
 * record built without it carries DateTime.MinValue.
 */
using System;

namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Eo_SetStaff（听课教师及其评分）
    /// </summary>
    public class Eo_SetStaff
    {
        public string Eo_SetStaffId { get; set; }
        public string Eo_UserId { get; set; }
        public string Eo_OpenDivisionId { get; set; }
        public DateTime Eo_Time { get; set; }
        public string Eo_Rating { get; set; }
        public string Eo_Reviews { get; set; }
    }
}
