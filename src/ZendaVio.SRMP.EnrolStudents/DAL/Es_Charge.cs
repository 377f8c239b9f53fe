/*
 * Data access for charge records. It offers reads and writes keyed by St_ChargeId, a detail
 * listing that joins each charge to its student and class, and a per-student summary of what is
 * owed and paid. Students and charges are linked by the exam number St_Exam, not by the student
 * ID.
 */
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
            // Adding 0 makes MySQL sort St_ChargeSort as a number, so "10" comes after "9" rather
            // than after "1".
            return DbHelperSQL.Query("select * from Es_Charge" + DbHelperSQL.Where(strWhere) + " order by St_ChargeSort+0, St_ChargeId");
        }

        /// <summary>缴费明细及学生与所在班级</summary>
        public DataSet GetargeList(string strWhere, params object[] values)
        {
            // The inner join on St_Exam drops charges with no matching student, while the left
            // join keeps students without a class, whose St_ClassName is null.
            return DbHelperSQL.Query("select * from (select C.St_ChargeId, C.St_ChargeSort, C.St_ChargeNames, C.St_Charge+0 as St_Charge, date_format(C.St_ChargeTime, '%Y-%m-%d') as St_ChargeTime1,"
                + " C.St_ChargeNum, S.St_Exam, S.St_Name, S.St_State, S.St_StudentYear, S.St_Student_Class, CL.St_ClassName from Es_Charge C join Es_Student S on S.St_Exam=C.St_ChargeExam"
                + " left join Es_Class CL on CL.St_ClassId=S.St_Student_Class) R" + DbHelperSQL.Where(strWhere) + " order by St_Exam, St_ChargeSort+0", values);
        }

        /// <summary>学生的应收、减免、实收（St_AllMoney）与欠费（St_Money）及所在班级</summary>
        public DataSet GetclassList(string strWhere, params object[] values)
        {
            // The left joins keep students who have no payments, and ifnull turns their sum into
            // 0. Example: due 5000, reduction 500, payments of 1000 and 2000 give St_AllMoney 3000
            // and St_Money 1500.
            return DbHelperSQL.Query("select * from (select S.St_Exam, S.St_Name, S.St_State, S.St_Student_Class, CL.St_ClassName, S.St_Charge_All, S.St_derate,"
                + " ifnull(sum(C.St_Charge), 0) as St_AllMoney, S.St_Charge_All-S.St_derate-ifnull(sum(C.St_Charge), 0) as St_Money, S.St_Charge_State from Es_Student S"
                + " left join Es_Class CL on CL.St_ClassId=S.St_Student_Class left join Es_Charge C on C.St_ChargeExam=S.St_Exam group by S.St_StudentId) R"
                + DbHelperSQL.Where(strWhere) + " order by St_Exam", values);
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
