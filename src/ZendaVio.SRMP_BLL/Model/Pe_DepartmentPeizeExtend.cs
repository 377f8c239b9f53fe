/*
 * Holds one department's share of a payout: PrizeExtendId shares its name with Pe_AllPrizeExtend's
 * key, AllMoney is a decimal and the audit time is a string.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_DepartmentPeizeExtend（部门的发放份额）
    /// </summary>
    public class Pe_DepartmentPeizeExtend
    {
        public string DepartmentExtendId { get; set; }
        public string PrizeExtendId { get; set; }
        public string DepartmentId { get; set; }
        public decimal AllMoney { get; set; }
        public string AuditingState { get; set; }
        public string AuditingTime { get; set; }
        public string Remarks { get; set; }
    }
}
