/*
 * Holds one term; its start and end are nullable, so a term may lack either date, while its state
 * is free text.
 */
using System;

namespace ZendaVio.SRMP_BLL.Model
{
    /// <summary>
    /// 实体类：Eo_Term（学期）
    /// </summary>
    public class Eo_Term
    {
        public string Eo_TermId { get; set; }
        public string Eo_TermName { get; set; }
        public DateTime? Eo_TermStart { get; set; }
        public DateTime? Eo_TermEnd { get; set; }
        public string Eo_TermState { get; set; }
    }
}
