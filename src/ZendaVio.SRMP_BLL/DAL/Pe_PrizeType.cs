/*
 * Reads, numbers and writes prize category rows of Pe_PrizeType through DbHelperSQL, passing
 * values as ? parameters.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_PrizeType（奖金类别）
    /// </summary>
    public class Pe_PrizeType
    {
        public DataSet GetList(string strWhere)
        {
            // Rows come back ordered by PrizeNo, and strWhere goes through DbHelperSQL.Where
            // before the order clause.
            return DbHelperSQL.Query("select * from Pe_PrizeType" + DbHelperSQL.Where(strWhere) + " order by PrizeNo");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Pe_PrizeType", "PrizeNo");
        }

        public void Add(Model.Pe_PrizeType model)
        {
            // PrizeNo is stored as given, so the caller fills it in first, for example from
            // CreateId.
            DbHelperSQL.ExecuteSql("insert into Pe_PrizeType (PrizeNo, PrizeName) values (?, ?)", model.PrizeNo, model.PrizeName);
        }

        public void Delete(string PrizeNo)
        {
            DbHelperSQL.ExecuteSql("delete from Pe_PrizeType where PrizeNo=?", PrizeNo);
        }
    }
}
