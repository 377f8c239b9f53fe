/*
 * Holds one member's place in an organization; AddTime is a required DateTime and LeaveTime is
 * nullable, so a member with no leave date keeps null there.
 */
using System;

namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_StructureTeacher（组织成员）
    /// </summary>
    public class Os_StructureTeacher
    {
        public string StructureTeacherId { get; set; }
        public string TeachersNo { get; set; }
        public string StructureNo { get; set; }
        public string Position { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime? LeaveTime { get; set; }
        public string History { get; set; }
        public string Remarks { get; set; }
    }
}
