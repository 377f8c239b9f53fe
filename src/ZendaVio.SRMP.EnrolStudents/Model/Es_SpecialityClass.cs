/*
 * Property bag for a speciality-category row; DAL.Es_SpecialityClass generates, updates and
 * deletes by St_SpecialityClassId and sorts lists by it.
 */
namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_SpecialityClass（专业大类）
    /// </summary>
    public class Es_SpecialityClass
    {
        public string St_SpecialityClassId { get; set; }
        public string St_SpecialityClassName { get; set; }
        public string St_SpecialityClassNameRemarks { get; set; }
        public string St_SpecialityClassTemp { get; set; }
        public string St_SpecialityClassYear { get; set; }
    }
}
