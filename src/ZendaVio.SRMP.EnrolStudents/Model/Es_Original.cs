/*
 * Property bag for an original-material row; St_OriginalFile holds raw file bytes, and
 * St_OriginalDate defaults to DateTime.MinValue if never assigned.
 */
using System;

namespace ZendaVio.SRMP.EnrolStudents.Model
{
    /// <summary>
    /// 实体类：Es_Original（原始资料）
    /// </summary>
    public class Es_Original
    {
        public string St_OriginalId { get; set; }
        public string St_OriginalName { get; set; }
        public DateTime St_OriginalDate { get; set; }
        public string St_OriginalRemark { get; set; }
        public byte[] St_OriginalFile { get; set; }
        public string St_OriginalTemp { get; set; }
    }
}
