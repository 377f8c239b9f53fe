/*
 * Reads, inserts and deletes card types in Pe_CardType; other queries match card and payout rows
 * against TypeNo to show TypeName.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Pe_CardType（卡类别）
    /// </summary>
    public class Pe_CardType
    {
        public DataSet GetList(string strWhere)
        {
            // Results are ordered by TypeNo, so lists keep a stable order.
            return DbHelperSQL.Query("select * from Pe_CardType" + DbHelperSQL.Where(strWhere) + " order by TypeNo");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Pe_CardType", "TypeNo");
        }

        public void Add(Model.Pe_CardType model)
        {
            DbHelperSQL.ExecuteSql("insert into Pe_CardType (TypeNo, TypeName) values (?, ?)", model.TypeNo, model.TypeName);
        }

        public void Delete(string TypeNo)
        {
            DbHelperSQL.ExecuteSql("delete from Pe_CardType where TypeNo=?", TypeNo);
        }
    }
}
