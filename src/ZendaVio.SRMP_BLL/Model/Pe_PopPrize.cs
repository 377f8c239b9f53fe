/*
 * Holds one staff member's paid amount within a payout, as a decimal Money beside string ids for
 * the payout, the teacher and the department.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_PopPrize（教工的发放金额）
    /// </summary>
    public class Pe_PopPrize
    {
        public string PrizeId { get; set; }
        public string PrizeExtendId { get; set; }
        public string TeacherId { get; set; }
        public decimal Money { get; set; }
        public string BoonDepartmentId { get; set; }
        public string SpecialPeople { get; set; }
        public string Remarks { get; set; }
    }
}
