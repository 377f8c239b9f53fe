/*
 * Business layer for areas. Each method passes its arguments unchanged to one private DAL.Es_Area
 * and returns its result, so filtering, SQL and ID creation all happen in the DAL.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Area（区域）
    /// </summary>
    public class Es_Area
    {
        private readonly DAL.Es_Area dal = new DAL.Es_Area();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetSYAList(string strWhere)
        {
            return dal.GetSYAList(strWhere);
        }

        public DataSet Arealing(string strWhere, params object[] values)
        {
            return dal.Arealing(strWhere, values);
        }

        /// <summary>
        /// values must hold baseWhere's placeholders first and strWhere's after them, because that
        /// is the order in which the DAL query uses them.
        /// </summary>
        public DataSet BaAreaList(string strWhere, string baseWhere, params object[] values)
        {
            return dal.BaAreaList(strWhere, baseWhere, values);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Area model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Area model)
        {
            dal.Update(model);
        }

        public void Delete(string St_AreaId)
        {
            dal.Delete(St_AreaId);
        }
    }
}
