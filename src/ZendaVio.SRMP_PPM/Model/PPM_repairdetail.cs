/*
 * Holds one repair order with every field as a string, times and states included; the DAL's
 * GetModel relies on this, since it fills each property by name from a column's ToString.
 */
namespace ZendaVio.SRMP_PPM.Model
{
    /// <summary>
    /// 实体类：PPM_repairdetail（报修单）
    /// </summary>
    public class PPM_repairdetail
    {
        public string tb_repairdetailId { get; set; }
        public string tb_repairtime { get; set; }
        public string tb_repairdepartment { get; set; }
        public string tb_repairclass { get; set; }
        public string tb_repairclassId { get; set; }
        public string tb_address { get; set; }
        public string tb_grade { get; set; }
        public string tb_repaircontent { get; set; }
        public string tb_repairreason { get; set; }
        public string tb_repaircompensation { get; set; }
        public string tb_repairpersonNo { get; set; }
        public string tb_repaircontact { get; set; }
        public string tb_repairremark { get; set; }
        public string tb_repairreverse { get; set; }
        public string tb_repairreversestate { get; set; }
        public string tb_repairresolvestate { get; set; }
    }
}
