/*
 * Holds one repair category as an id and a name.
 */
namespace ZendaVio.SRMP_PPM.Model
{
    /// <summary>
    /// 实体类：PPM_repairclass（报修类别）
    /// </summary>
    public class PPM_repairclass
    {
        public string tb_repairclassId { get; set; }
        public string tb_repairclass { get; set; }
    }
}
