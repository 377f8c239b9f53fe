/*
 * Data access for the Es_Class table through DbHelperSQL: lists append the caller's condition and
 * sort by id, while insert and update pass the whole model with the table and key column names.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Class（班级）
    /// </summary>
    public class Es_Class
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Class" + DbHelperSQL.Where(strWhere) + " order by St_ClassId");
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Class", "St_ClassId");
        }

        public void Add(Model.Es_Class model)
        {
            DbHelperSQL.Insert("Es_Class", model);
        }

        public void Update(Model.Es_Class model)
        {
            DbHelperSQL.Update("Es_Class", "St_ClassId", model);
        }

        public void Delete(string St_ClassId)
        {
            // The id binds to the ? placeholder instead of being joined into the SQL text.
            DbHelperSQL.ExecuteSql("delete from Es_Class where St_ClassId=?", St_ClassId);
        }
    }
}
