/*
 * Holds one teaching-material record for an open class: two files as byte arrays plus two type
 * strings, with no logic of its own.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Eo_File（公开课的教案与课件）
    /// </summary>
    public class Eo_File
    {
        public string Eo_FileId { get; set; }
        public string Eo_OpenDivision { get; set; }
        public byte[] Eo_TeachingPlan { get; set; }
        public byte[] Eo_ClassFile { get; set; }
        public string Eo_TeaPlanType { get; set; }
        public string Eo_ClassType { get; set; }
    }
}
