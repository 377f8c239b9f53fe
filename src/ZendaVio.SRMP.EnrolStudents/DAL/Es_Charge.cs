using System.Data;
using ZendaVio.SRMP_BLL.Tool;

namespace ZendaVio.SRMP.EnrolStudents.DAL
{
    /// <summary>
    /// 数据访问类：Es_Charge（缴费）
    /// </summary>
    public class Es_Charge
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperSQL.Query("select * from Es_Charge" + DbHelperSQL.Where(strWhere) + " order by St_ChargeSort+0, St_ChargeId");
        }

        public Model.Es_Charge GetModel(string St_ChargeId)
        {
            return DbHelperSQL.GetModel<Model.Es_Charge>("Es_Charge", "St_ChargeId", St_ChargeId);
        }

        public string CreateId()
        {
            return DbHelperSQL.NewId("Es_Charge", "St_ChargeId");
        }

        public void Add(Model.Es_Charge model)
        {
            DbHelperSQL.Insert("Es_Charge", model);
        }

        public void Update(Model.Es_Charge model)
        {
            DbHelperSQL.Update("Es_Charge", "St_ChargeId", model);
        }

        public void Delete(string St_ChargeId)
        {
            DbHelperSQL.ExecuteSql("delete from Es_Charge where St_ChargeId=?", St_ChargeId);
        }
    }
}
