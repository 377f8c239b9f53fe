/*
 * Property bag for a class row; DAL.Es_Class uses St_ClassId as the key column for update and
 * delete, and the other fields are plain strings.
 */
namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Class（班级）
    /// </summary>
    public class Es_Class
    {
        public string St_ClassId { get; set; }
        public string St_ClassName { get; set; }
        public string St_ClassRemark { get; set; }
        public string St_ClassState { get; set; }
        public string St_ClassTemp { get; set; }
        public string St_ClassYear { get; set; }
    }
}
