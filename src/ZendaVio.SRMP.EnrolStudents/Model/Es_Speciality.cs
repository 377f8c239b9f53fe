/*
 * Property bag for a speciality record with six string fields and no logic; nothing here checks
 * that St_SpecialityClass or St_SpecialityYear hold a valid value.
 */
namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Speciality（专业）
    /// </summary>
    public class Es_Speciality
    {
        public string St_SpecialityId { get; set; }
        public string St_SpecialityClass { get; set; }
        public string St_SpecialityName { get; set; }
        public string St_SpecialityRemarks { get; set; }
        public string St_SpecialityTemp { get; set; }
        public string St_SpecialityYear { get; set; }
    }
}
