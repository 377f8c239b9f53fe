/*
 * Business layer for open-course lesson plans and courseware, passing list, insert and update
 * calls straight to DAL.Eo_File. It offers no delete; those rows are removed by
 * DAL.Eo_OpenDivision.Delete.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Eo_File（公开课的教案与课件）
    /// </summary>
    public class Eo_File
    {
        private readonly DAL.Eo_File dal = new DAL.Eo_File();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public void Add(Model.Eo_File model)
        {
            dal.Add(model);
        }

        public void Update(Model.Eo_File model)
        {
            dal.Update(model);
        }
    }
}
