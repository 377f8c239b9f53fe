/*
 * Business layer for organization members that forwards each call unchanged to
 * DAL.Os_StructureTeacher. Most reads take one condition string; GetResultAllTer and
 * GetResultStrTer also take a structure number, and GetResultSelectionTeacher takes only an
 * organization-category number. Insert, update and id creation round out the class, with no
 * delete.
 */
using System.Data;

namespace ZendaVio.SRMP_BLL.BLL
{
    /// <summary>
    /// 业务逻辑类：Os_StructureTeacher（组织成员）
    /// </summary>
    public class Os_StructureTeacher
    {
        private readonly DAL.Os_StructureTeacher dal = new DAL.Os_StructureTeacher();

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetShenList(string strWhere)
        {
            return dal.GetShenList(strWhere);
        }

        /// <summary>
        /// Both arguments reach the DAL in the same order, structure number first.
        /// </summary>
        public DataSet GetResultAllTer(string structureNo, string strWhere)
        {
            return dal.GetResultAllTer(structureNo, strWhere);
        }

        public DataSet GetResultStrTer(string structureNo, string strWhere)
        {
            return dal.GetResultStrTer(structureNo, strWhere);
        }

        public DataSet GetResult(string strWhere)
        {
            return dal.GetResult(strWhere);
        }

        public DataSet GetResultSelectionTeacher(string organizationalStructureNo)
        {
            return dal.GetResultSelectionTeacher(organizationalStructureNo);
        }

        public string CreateId()
        {
            return dal.CreateId();
        }

        public void Add(Model.Os_StructureTeacher model)
        {
            dal.Add(model);
        }

        public void Update(Model.Os_StructureTeacher model)
        {
            dal.Update(model);
        }
    }
}
