/*
 * Reads and writes repair orders in PPM_repairdetail through DbHelperSQL. One column list drives
 * the GetModel select, the Add insert and the Update set clause, and Values gives the model's
 * fields in that same order. GetList1 adds the reporting department's name from Os_Structure.
 */
using System.Collections.Generic;
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_PPM.DAL
{
    /// <summary>
    /// 数据访问类：PPM_repairdetail（报修单）
    /// </summary>
    public class PPM_repairdetail
    {
        /// <summary>
        /// Sixteen columns, each named after a Model.PPM_repairdetail property; Values, the sixteen
        /// placeholders in Add and the reflection in GetModel all rely on this order and naming.
        /// </summary>
        private const string Columns = "tb_repairdetailId, tb_repairtime, tb_repairdepartment, tb_repairclass, tb_repairclassId, tb_address, tb_grade, tb_repaircontent,"
            + " tb_repairreason, tb_repaircompensation, tb_repairpersonNo, tb_repaircontact, tb_repairremark, tb_repairreverse, tb_repairreversestate, tb_repairresolvestate";

        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from PPM_repairdetail" + DbHelperSQL.Where(strWhere));
        }

        /// <summary>报修单及报修部门（Os_Structure 的 StructureNo、StructureName）</summary>
        public DataSet GetList1(string strWhere)
        {
            // The join sits in subquery R so strWhere can test StructureName as well as order
            // columns; the left join keeps orders with no matching structure, and those rows carry
            // null StructureNo and StructureName. Newest first, with ties broken by id descending.
            return DbHelperSQL.Query("select * from (select D.*, S.StructureNo, S.StructureName from PPM_repairdetail D"
                + " left join Os_Structure S on S.StructureNo=D.tb_repairdepartment) R" + DbHelperSQL.Where(strWhere) + " order by tb_repairtime desc, tb_repairdetailId desc");
        }

        public Model.PPM_repairdetail GetModel(string tb_repairdetailId)
        {
            DataSet ds = DbHelperSQL.Query("select " + Columns + " from PPM_repairdetail where tb_repairdetailId=?", tb_repairdetailId);
            if (ds.Tables[0].Rows.Count == 0) return null;
            Model.PPM_repairdetail model = new Model.PPM_repairdetail();
            foreach (DataColumn column in ds.Tables[0].Columns)
                typeof(Model.PPM_repairdetail).GetProperty(column.ColumnName).SetValue(model, ds.Tables[0].Rows[0][column].ToString());
            return model;
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("PPM_repairdetail", "tb_repairdetailId");
        }

        private static object[] Values(Model.PPM_repairdetail m)
        {
            return new object[] { m.tb_repairdetailId, m.tb_repairtime, m.tb_repairdepartment, m.tb_repairclass, m.tb_repairclassId, m.tb_address, m.tb_grade, m.tb_repaircontent,
                m.tb_repairreason, m.tb_repaircompensation, m.tb_repairpersonNo, m.tb_repaircontact, m.tb_repairremark, m.tb_repairreverse, m.tb_repairreversestate, m.tb_repairresolvestate };
        }

        public void Add(Model.PPM_repairdetail model)
        {
            DbHelperSQL.ExecuteSql("insert into PPM_repairdetail (" + Columns + ") values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Values(model));
        }

        /// <summary>按 tb_repairdetailId 更新全部字段</summary>
        public void Update(Model.PPM_repairdetail model)
        {
            List<object> values = new List<object>(Values(model)) { model.tb_repairdetailId };
            // Example: "tb_repairdetailId, tb_repairtime" becomes "tb_repairdetailId=?,
            // tb_repairtime", and the appended "=?" closes the last column, giving sixteen set
            // placeholders plus the where one, which match the seventeen values.
            DbHelperSQL.ExecuteSql("update PPM_repairdetail set " + Columns.Replace(",", "=?,") + "=? where tb_repairdetailId=?", values.ToArray());
        }

        public void Delete(string tb_repairdetailId)
        {
            DbHelperSQL.ExecuteSql("delete from PPM_repairdetail where tb_repairdetailId=?", tb_repairdetailId);
        }
    }
}
