/*
 * Plain property bag for an area record; every field, including St_AreaYear, is a string, so any
 * year value is stored as text.
 */
namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Area（区域）
    /// </summary>
    public class Es_Area
    {
        public string St_AreaId { get; set; }
        public string St_AreaName { get; set; }
        public string St_AreaRemark { get; set; }
        public string St_AreaTemp { get; set; }
        public string St_AreaYear { get; set; }
    }
}
