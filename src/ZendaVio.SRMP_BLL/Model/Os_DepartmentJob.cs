/*
 * Holds one job of an organization category as four strings, its state included, with no logic.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_DepartmentJob（组织大类的职位）
    /// </summary>
    public class Os_DepartmentJob
    {
        public string JobId { get; set; }
        public string JobName { get; set; }
        public string JobState { get; set; }
        public string JobDepartment { get; set; }
    }
}
