/*
 * Holds one staff card as strings: its id, teacher number, card type number, card number, state
 * and remarks.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_PrizeCard（教工的卡）
    /// </summary>
    public class Pe_PrizeCard
    {
        public string Id { get; set; }
        public string TeachersNo { get; set; }
        public string TypeNo { get; set; }
        public string CardNo { get; set; }
        public string State { get; set; }
        public string Remarks { get; set; }
    }
}
