/*
 * Holds one organization; Established is a required DateTime, while EndTime is nullable, so an
 * organization with no end date keeps null there.
 */
using System;

namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Os_Structure（组织）
    /// </summary>
    public class Os_Structure
    {
        public string StructureNo { get; set; }
        public string StructureName { get; set; }
        public string OrganizationalStructureNo { get; set; }
        public DateTime Established { get; set; }
        public DateTime? EndTime { get; set; }
        public string History { get; set; }
        public string Remarks { get; set; }
    }
}
