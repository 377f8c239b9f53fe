/*
 * Holds one prize category as a number and a name.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_PrizeType（奖金类别）
    /// </summary>
    public class Pe_PrizeType
    {
        public string PrizeNo { get; set; }
        public string PrizeName { get; set; }
    }
}
