/*
 * Business layer for enrolment-year records that forwards to DAL.Es_Year. Besides the usual CRUD
 * calls it offers three list reads, which differ only in ordering and filtering: ascending,
 * descending and unfiltered, all sorted by the year's sort column.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Year（招生年度）
    /// </summary>
    public class Es_Year
    {
        private readonly DAL.Es_Year dal = new DAL.Es_Year();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetDescList(string strWhere)
        {
            return dal.GetDescList(strWhere);
        }

        /// <summary>
        /// Unfiltered list in ascending sort order.
        /// </summary>
        public DataSet GetAllList()
        {
            return dal.GetAllList();
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Year model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Year model)
        {
            dal.Update(model);
        }

        public void Delete(string St_YearId)
        {
            dal.Delete(St_YearId);
        }
    }
}
