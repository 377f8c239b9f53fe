/*
 * Business layer for class records that forwards every call unchanged to one DAL.Es_Class object
 * and adds no checks of its own.
 */
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Class（班级）
    /// </summary>
    public class Es_Class
    {
        /// <summary>
        /// Created with each instance; the DAL class it wraps holds no fields.
        /// </summary>
        private readonly DAL.Es_Class dal = new DAL.Es_Class();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Class model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Class model)
        {
            dal.Update(model);
        }

        public void Delete(string St_ClassId)
        {
            dal.Delete(St_ClassId);
        }
    }
}
