/*
 * Reads and writes term rows through DbHelperSQL, whose ? placeholders take values in the order
 * passed. GetList filters by the caller's condition and sorts by start, and CreateId proposes the
 * next id from the current maximum. Add and Update list the model's fields in the same order as
 * their placeholders.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Eo_Term（学期）
    /// </summary>
    public class Eo_Term
    {
        public DataSet GetList(string strWhere, params object[] values)
        {
            return DbHelperSQL.Query("select * from Eo_Term" + DbHelperSQL.Where(strWhere) + " order by Eo_TermStart", values);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Eo_Term", "Eo_TermId");
        }

        public void Add(Model.Eo_Term model)
        {
            DbHelperSQL.ExecuteSql("insert into Eo_Term (Eo_TermId, Eo_TermName, Eo_TermStart, Eo_TermEnd, Eo_TermState) values (?, ?, ?, ?, ?)",
                model.Eo_TermId, model.Eo_TermName, model.Eo_TermStart, model.Eo_TermEnd, model.Eo_TermState);
        }

        public void Update(Model.Eo_Term model)
        {
            // The id is passed last because it fills the where placeholder.
            DbHelperSQL.ExecuteSql("update Eo_Term set Eo_TermName=?, Eo_TermStart=?, Eo_TermEnd=?, Eo_TermState=? where Eo_TermId=?",
                model.Eo_TermName, model.Eo_TermStart, model.Eo_TermEnd, model.Eo_TermState, model.Eo_TermId);
        }
    }
}
