/*
 * Holds one open class as plain strings, so its time and class number are kept as text rather than
 * as DateTime or numbers; Eo_TermId shares its name with Eo_Term's key.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Eo_OpenDivision（公开课）
    /// </summary>
    public class Eo_OpenDivision
    {
        public string Eo_OpenDivisionId { get; set; }
        public string Eo_OpenDivisionName { get; set; }
        public string Eo_OpenDivisionPlace { get; set; }
        public string Eo_OpenDivisionTer { get; set; }
        public string Eo_OpenDivisionType { get; set; }
        public string Eo_OpenDivisionTime { get; set; }
        public string Eo_ClassNum { get; set; }
        public string Eo_TermId { get; set; }
    }
}
