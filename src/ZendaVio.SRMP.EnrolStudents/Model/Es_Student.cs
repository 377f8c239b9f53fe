/*
 * Property bag for one enrolled student, holding identity, exam grades, contact, fee, speciality,
 * school, class, state and two sets of parent fields. Every field is a string except St_Time, a
 * DateTime that defaults to DateTime.MinValue when unset. Grades and fee amounts therefore carry
 * no numeric type, and any sums or comparisons need parsing first.
 */
using System;

namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Student（学生）
    /// </summary>
    public class Es_Student
    {
        public string St_StudentId { get; set; }
        public string St_Exam { get; set; }
        public string St_Name { get; set; }
        public string St_Sex { get; set; }
        public string St_IdentityCard { get; set; }
        public string St_Brith { get; set; }
        public string St_Live { get; set; }
        public string St_GoverFace { get; set; }
        /// <summary>
        /// Grades from here through St_GradeOther are text; an empty or non-numeric value is not
        /// rejected by this class.
        /// </summary>
        public string St_GradeAll { get; set; }
        public string St_GradeChinese { get; set; }
        public string St_GradeMath { get; set; }
        public string St_GradeEnglish { get; set; }
        public string St_GradePhysics { get; set; }
        public string St_GradeChymist { get; set; }
        public string St_GradePolity { get; set; }
        public string St_GradeHistroy { get; set; }
        public string St_GradeOther { get; set; }
        public string St_Address { get; set; }
        public string St_Code { get; set; }
        public string St_Phone { get; set; }
        /// <summary>
        /// St_Charge_All, St_derate and St_Actual are independent strings; nothing here keeps them
        /// consistent with each other.
        /// </summary>
        public string St_Charge_All { get; set; }
        public string St_derate { get; set; }
        public string St_Actual { get; set; }
        public string St_Charge_State { get; set; }
        public string St_StudentYear { get; set; }
        public string St_Speciality { get; set; }
        public string St_Specialitys { get; set; }
        public string St_SpecialityLog { get; set; }
        public string St_SpecialityLogs { get; set; }
        public string St_School { get; set; }
        public string St_SchoolLog { get; set; }
        public string St_School_Remarks { get; set; }
        public string St_Long { get; set; }
        public string St_Student_Class { get; set; }
        public string St_State { get; set; }
        /// <summary>
        /// Two parallel groups follow, St_Parent* and St_Parents*, each with appellation, name,
        /// work and phone.
        /// </summary>
        public string St_ParentAppellation { get; set; }
        public string St_ParentName { get; set; }
        public string St_ParentWork { get; set; }
        public string St_ParentPhone { get; set; }
        public string St_ParentsAppellation { get; set; }
        public string St_ParentsName { get; set; }
        public string St_ParentsWork { get; set; }
        public string St_ParentsPhone { get; set; }
        public DateTime St_Time { get; set; }
        public string St_User { get; set; }
    }
}
