/*
 * Business layer for enrolled students. Each method forwards to a private DAL.Es_Student, or for
 * ReportFilter to its static counterpart, and returns the result untouched. The condition that
 * ReportFilter builds, and the values it fills, use report columns that GetstuList and the count
 * and statistics queries also read.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace ZendaVio.SRMP.EnrolStudents.BLL
{
    /// <summary>
    /// 业务逻辑类：Es_Student（学生）
    /// </summary>
    public class Es_Student
    {
        private readonly DAL.Es_Student dal = new DAL.Es_Student();

        /// <summary>
        /// Fills values in place while it builds the condition, so the same list must be passed on
        /// together with the returned string.
        /// </summary>
        public static string ReportFilter(NameValueCollection request, List<object> values)
        {
            return DAL.Es_Student.ReportFilter(request, values);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet BaStuList(string strWhere)
        {
            return dal.BaStuList(strWhere);
        }

        public DataSet BaStuList1(string strWhere)
        {
            return dal.BaStuList1(strWhere);
        }

        public DataSet StuCharge(string strWhere)
        {
            return dal.StuCharge(strWhere);
        }

        public DataSet GetstuList(string strWhere, params object[] values)
        {
            return dal.GetstuList(strWhere, values);
        }

        public Model.Es_Student GetModel(string St_StudentId)
        {
            return dal.GetModel(St_StudentId);
        }

        /// <summary>
        /// exam and classId are parallel arrays read up to count, and the result is "1" once the
        /// transaction has run.
        /// </summary>
        public string Services(string[] exam, string[] classId, int count)
        {
            return dal.Services(exam, classId, count);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Es_Student model)
        {
            dal.Add(model);
        }

        public void Update(Model.Es_Student model)
        {
            dal.Update(model);
        }

        public void Delete(string St_StudentId)
        {
            dal.Delete(St_StudentId);
        }
    }
}
