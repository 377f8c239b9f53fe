/*
 * Holds one card category as a number and a name.
 */
namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Pe_CardType（卡类别）
    /// </summary>
    public class Pe_CardType
    {
        public string TypeNo { get; set; }
        public string TypeName { get; set; }
    }
}
