/*
 * Property bag for a source-school record; all six fields are strings with get and set accessors
 * and no logic.
 */
namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Shool（生源学校）
    /// </summary>
    public class Es_Shool
    {
        public string St_SchoolId { get; set; }
        public string St_SchoolName { get; set; }
        public string St_SchoolPopedom { get; set; }
        public string St_SchoolTemp { get; set; }
        public string St_SpecialityRemarks { get; set; }
        public string St_SchoolYear { get; set; }
    }
}
