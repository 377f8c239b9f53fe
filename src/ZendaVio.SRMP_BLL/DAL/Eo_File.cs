/*
 * Data access for open-course file rows: Add and Update write every column with positional ?
 * parameters through DbHelperSQL.ExecuteSql. GetList appends the caller's condition with no ORDER
 * BY, so row order is left to the database.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP_BLL.DAL
{
    /// <summary>
    /// 数据访问类：Eo_File（公开课的教案与课件）
    /// </summary>
    public class Eo_File
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Eo_File" + DbHelperSQL.Where(strWhere));
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Eo_File", "Eo_FileId");
        }

        public void Add(Model.Eo_File model)
        {
            DbHelperSQL.ExecuteSql("insert into Eo_File (Eo_FileId, Eo_OpenDivision, Eo_TeachingPlan, Eo_ClassFile, Eo_TeaPlanType, Eo_ClassType) values (?, ?, ?, ?, ?, ?)",
                model.Eo_FileId, model.Eo_OpenDivision, model.Eo_TeachingPlan, model.Eo_ClassFile, model.Eo_TeaPlanType, model.Eo_ClassType);
        }

        public void Update(Model.Eo_File model)
        {
            // Eo_FileId comes last because the values bind to the placeholders in order and the id
            // fills the final one, in the WHERE clause.
            DbHelperSQL.ExecuteSql("update Eo_File set Eo_OpenDivision=?, Eo_TeachingPlan=?, Eo_ClassFile=?, Eo_TeaPlanType=?, Eo_ClassType=? where Eo_FileId=?",
                model.Eo_OpenDivision, model.Eo_TeachingPlan, model.Eo_ClassFile, model.Eo_TeaPlanType, model.Eo_ClassType, model.Eo_FileId);
        }
    }
}
