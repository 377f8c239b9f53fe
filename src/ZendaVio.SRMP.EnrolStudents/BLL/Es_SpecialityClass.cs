/*
 * Business layer for speciality-category records; each method passes its argument straight to
 * DAL.Es_SpecialityClass and returns its result, with no validation or caching in between.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_SpecialityClass（专业大类）
    /// </summary>
    public class Es_SpecialityClass
    {
        private readonly DAL.Es_SpecialityClass dal = new DAL.Es_SpecialityClass();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// The new id comes from the DAL, which generates it against the St_SpecialityClassId
        /// column.
        /// </summary>
        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_SpecialityClass model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_SpecialityClass model)
        {
            dal.Update(model);
        }

        public void Delete(string St_SpecialityClassId)
        {
            dal.Delete(St_SpecialityClassId);
        }
    }
}
