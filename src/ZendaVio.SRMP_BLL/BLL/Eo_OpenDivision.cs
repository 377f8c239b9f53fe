/*
 * Business layer for open courses that forwards each call unchanged to DAL.Eo_OpenDivision. Its
 * list methods differ in what they join: the bare table, lecturer with department and term,
 * attending staff with ratings, or lecturer name only.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Eo_OpenDivision（公开课）
    /// </summary>
    public class Eo_OpenDivision
    {
        private readonly DAL.Eo_OpenDivision dal = new DAL.Eo_OpenDivision();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetOpenDivisionResult(string strWhere)
        {
            return dal.GetOpenDivisionResult(strWhere);
        }

        public DataSet GetRuselt(string strWhere)
        {
            return dal.GetRuselt(strWhere);
        }

        public DataSet GetUpPlanResult(string strWhere)
        {
            return dal.GetUpPlanResult(strWhere);
        }

        public Model.Eo_OpenDivision GetModel(string Eo_OpenDivisionId)
        {
            return dal.GetModel(Eo_OpenDivisionId);
        }

        public void Add(Model.Eo_OpenDivision model)
        {
            dal.Add(model);
        }

        public void Update(Model.Eo_OpenDivision model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// The DAL also clears the course's Eo_SetStaff and Eo_File rows before the course itself.
        /// </summary>
        public void Delete(string Eo_OpenDivisionId)
        {
            dal.Delete(Eo_OpenDivisionId);
        }
    }
}
