/*
 * Data access for the Es_SpecialityClass table via DbHelperSQL. St_SpecialityClassId is the key
 * column named to NewId, Update and the delete filter, and it also sets the sort order of lists.
 */
using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_SpecialityClass（专业大类）
    /// </summary>
    public class Es_SpecialityClass
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_SpecialityClass" + DbHelperSQL.Where(strWhere) + " order by St_SpecialityClassId");
        }

        public string CreateId()
        {
            // Id generation is keyed on the same column the model carries as St_SpecialityClassId,
            // so the returned value belongs in that property.
            return DbHelperSQL.NewId("Es_SpecialityClass", "St_SpecialityClassId");
        }

        public void Add(Model.Es_SpecialityClass model)
        {
            DbHelperSQL.Insert("Es_SpecialityClass", model);
        }

        public void Update(Model.Es_SpecialityClass model)
        {
            DbHelperSQL.Update("Es_SpecialityClass", "St_SpecialityClassId", model);
        }

        public void Delete(string St_SpecialityClassId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_SpecialityClass where St_SpecialityClassId=?", St_SpecialityClassId);
        }
    }
}
