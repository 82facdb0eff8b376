/*
 * Tax values for one invoice item, in optional fields with prefixed names. Percent fields are
 * limited to 0–100 and amount fields to zero or more, but only when validation runs. N11_orig and
 * N13_modBC are non-nullable and default to 0.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels
{
    /// <summary>
    /// Most numbers are nullable decimals, so an unset field stays null rather than 0 and passes
    /// Range.
    /// </summary>
    public class NFeItemIcms
    {
        /// <summary>
        /// A nullable long key, so an instance can be built before it has a code.
        /// </summary>
        public long? Codigo { get; set; }
        public short N11_orig { get; set; }
        /// <summary>
        /// Two or three characters when present, but not Required here, unlike SituacaoTributaria
        /// in ConfigIcmsDto, so null passes.
        /// </summary>
        [StringLength(3, MinimumLength = 2)]
        public string N12_CST { get; set; }
        /// <summary>
        /// Non-nullable, unlike N18_modBCST, so an unset value is stored as 0.
        /// </summary>
        public short N13_modBC { get; set; }
        [Range(0, 100)]
        public decimal? N14_pRedBC { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N15_vBC { get; set; }
        [Range(0, 100)]
        public decimal? N16_pICMS { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N16a_vICMSOp { get; set; }
        [Range(0, 100)]
        public decimal? N16b_pDif { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N16c_vICMSDif { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N17_vICMS { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N17a_vBCFCP { get; set; }
        [Range(0, 100)]
        public decimal? N17b_pFCP { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N17c_vFCP { get; set; }
        public short? N18_modBCST { get; set; }
        /// <summary>
        /// A percent field, so 120 fails validation while 40 or null pass.
        /// </summary>
        [Range(0, 100)]
        public decimal? N19_pMVAST { get; set; }
        [Range(0, 100)]
        public decimal? N20_pRedBCST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N21_vBCST { get; set; }
        [Range(0, 100)]
        public decimal? N22_pICMSST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N23_vICMSST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N23a_vBCFCPST { get; set; }
        [Range(0, 100)]
        public decimal? N23b_pFCPST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N23d_vFCPST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N26_vBCSTRet { get; set; }
        [Range(0, 100)]
        public decimal? N26a_pST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N26b_vICMSSubstituto { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N27_vICMSSTRet { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N27a_vBCFCPSTRet { get; set; }
        [Range(0, 100)]
        public decimal? N27b_pFCPSTRet { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N27d_vFCPSTRet { get; set; }
        public short? N28_motDesICMS { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N28a_vICMSDeson { get; set; }
        /// <summary>
        /// Three properties share the N28 prefix: a reason code, this amount and a nullable short
        /// flag below. Each must be set on its own.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal? N28_vICMSDesonDescNF { get; set; }
        /// <summary>
        /// Nullable here, while ConfigIcmsDto.IcmsDesonDiminuiValorNF is a non-nullable short.
        /// </summary>
        public short? N28_ICMSDesonDescNF { get; set; }
        [Range(0, 100)]
        public decimal? N29_pCredSN { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N30_vCredICMSSN { get; set; }
        [Range(0, 100)]
        public decimal? N34_pRedBCEfet { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N35_vBCEfet { get; set; }
        [Range(0, 100)]
        public decimal? N36_pICMSEfet { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? N37_vICMSEfet { get; set; }
    }
}
