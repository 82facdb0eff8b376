/*
 * One invoice payment entry: indicator, type, optional description, amount, integration type,
 * CNPJ, card brand, authorization and a card administrator code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels
{
    public class NFePagamento
    {
        public long? Codigo { get; set; }
        public int? CodPagamento { get; set; }
        public short YA01b_indPag { get; set; }
        public short YA02_tPag { get; set; }
        [StringLength(60)]
        public string YA02a_xPag { get; set; }
        /// <summary>
        /// The amount is a non-nullable decimal, so an unset value is 0. That passes Range, and
        /// only negatives fail.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal YA03_vPag { get; set; }
        public short? YA04a_tpIntegra { get; set; }
        /// <summary>
        /// At most 14 characters; shorter or null values pass, since no minimum is set.
        /// </summary>
        [StringLength(14)]
        public string YA05_CNPJ { get; set; }
        public short? YA06_tBand { get; set; }
        /// <summary>
        /// At most 20 characters when validated.
        /// </summary>
        [StringLength(20)]
        public string YA07_cAut { get; set; }
        public short? WA05_cAdmCSat { get; set; }
    }
}
