/*
 * Holds one prize payout; AllMoney is a decimal, so amounts stay exact, while the month, account
 * time and both check states are free strings.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_AllPrizeExtend（奖金发放）
    /// </summary>
    public class Pe_AllPrizeExtend
    {
        public string PrizeExtendId { get; set; }
        public string PrizeTypeId { get; set; }
        public string CardTypeId { get; set; }
        public decimal AllMoney { get; set; }
        public string ExtendMonth { get; set; }
        public string AccountTime { get; set; }
        public string Weave { get; set; }
        public string AuditingState { get; set; }
        public string DepartmentCheck { get; set; }
        public string Remarks { get; set; }
    }
}
