/*
 * Property bag for an enrolment year; St_YearSort is the column DAL.Es_Year sorts lists by, and
 * the two DateTime fields default to DateTime.MinValue when unset, with no check that start
 * precedes end.
 */
using System;

namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Year（招生年度）
    /// </summary>
    public class Es_Year
    {
        public string St_YearId { get; set; }
        public string St_YearName { get; set; }
        public DateTime St_YearTimeStart { get; set; }
        public DateTime St_YearTimeEnd { get; set; }
        public string St_YearStates { get; set; }
        public string St_YearUserStates { get; set; }
        public string St_YearSort { get; set; }
        public string St_Change { get; set; }
        public string St_YearRemark { get; set; }
        public string St_YearTemp { get; set; }
        public string St_Choose { get; set; }
    }
}
