/*
 * Tax values for an invoice item: a rate type, a required situation code and optional base,
 * percent and amount fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels
{
    public class NFeItemPis
    {
        public long? Codigo { get; set; }
        /// <summary>
        /// A free string; no length or values are set here.
        /// </summary>
        public string TipoAliquota { get; set; }
        /// <summary>
        /// Required with maximum 2, so the value must be one or two non-empty characters.
        /// </summary>
        [Required, StringLength(2)]
        public string Q06_CST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? Q07_vBC { get; set; }
        [Range(0, 100)]
        public decimal? Q08_pPIS { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? Q09_vPIS { get; set; }
        /// <summary>
        /// Quantity and per-unit amount are only checked as non-negative.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal? Q10_qBCProd { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? Q11_vAliqProd { get; set; }
    }
}
