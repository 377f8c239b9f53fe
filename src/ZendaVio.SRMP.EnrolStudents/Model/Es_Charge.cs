/*
 * Property bag for a charge record; all fields are strings except St_ChargeTime, a DateTime that
 * stays DateTime.MinValue when never set.
 */
using System;

namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Charge（缴费）
    /// </summary>
    public class Es_Charge
    {
        public string St_ChargeId { get; set; }
        public string St_ChargeSort { get; set; }
        public string St_ChargeExam { get; set; }
        public string St_ChargeNames { get; set; }
        public string St_Charge { get; set; }
        public string St_ChargeNum { get; set; }
        public DateTime St_ChargeTime { get; set; }
    }
}
