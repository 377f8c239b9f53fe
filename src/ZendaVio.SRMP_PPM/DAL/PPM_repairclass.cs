/*
 * Lists, numbers, inserts and deletes repair categories in PPM_repairclass through DbHelperSQL,
 * passing values as ? parameters.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_PPM.DAL
{
    /// <summary>
    /// 数据访问类：PPM_repairclass（报修类别）
    /// </summary>
    public class PPM_repairclass
    {
        public DataSet GetList(string strWhere)
        {
            // Rows are ordered by tb_repairclassId after any strWhere filter.
            return DbHelperSQL.Query("select * from PPM_repairclass" + DbHelperSQL.Where(strWhere) + " order by tb_repairclassId");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("PPM_repairclass", "tb_repairclassId");
        }

        public void Add(Model.PPM_repairclass model)
        {
            // The id is taken from the model, so the caller sets it first, for example from
            // CreateId.
            DbHelperSQL.ExecuteSql("insert into PPM_repairclass (tb_repairclassId, tb_repairclass) values (?, ?)", model.tb_repairclassId, model.tb_repairclass);
        }

        public void Delete(string tb_repairclassId)
        {
            DbHelperSQL.ExecuteSql("delete from PPM_repairclass where tb_repairclassId=?", tb_repairclassId);
        }
    }
}
