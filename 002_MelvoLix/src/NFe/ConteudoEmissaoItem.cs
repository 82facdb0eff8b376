/*
 * Describes one line item of the note: product identification, commercial and taxable units,
 * quantities and prices, and ICMS fields for normal, substitution, retained, relief, credit and
 * effective-rate cases. It also holds PIS and COFINS fields and batch data. The class holds data
 * only; its rules live in DataAnnotations attributes, and ConteudoEmissao.AutoValidar runs
 * Validate on each entry of its item list. Most ICMS amounts are nullable and can be left unset,
 * since Range treats null as valid, while the PIS and COFINS amounts are plain decimals that
 * default to 0.
 */
using CALVONO.Common.Fiscal;
using CALVONO.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFe
{
    /// <summary>
    /// Item numbers must lie between 1 and 999, so 0 or 1000 fails validation.
    /// </summary>
    public class ConteudoEmissaoItem
    {
        // Bloco I 
        [Range(1, 999)]
        [Required]
        public int nItem_H02 { get; set; }
        [StringLength(60, MinimumLength = 1)]
        [Required]
        public string cProd_I02 { get; set; }
        /// <summary>
        /// MinimumLength 0 allows an empty EAN as well as null, so only lengths over 14 fail.
        /// </summary>
        [StringLength(14, MinimumLength = 0)]
        public string cEAN_I03 { get; set; }
        [StringLength(120, MinimumLength = 1)]
        [Required]
        public string xProd_I04 { get; set; }
        /// <summary>
        /// Only a maximum is set, so a shorter code such as "1234" passes.
        /// </summary>
        [StringLength(8)]
        public string NCM_I05 { get; set; }
        [StringLength(7)]
        [Display(Name = "CEST_I05c (Código CEST)")]
        public string CEST_I05c { get; set; }
        [StringLength(10)]
        public string cBenef_I05f { get; set; }
        /// <summary>
        /// Required cannot fail on a non-nullable int, so a CFOP of 0 passes.
        /// </summary>
        [Required]
        public int CFOP_I08 { get; set; }
        [StringLength(6, MinimumLength = 1)]
        [Required]
        public string uCom_I09 { get; set; }
        /// <summary>
        /// Zero is allowed for quantities and prices, so an item with qCom 0 passes.
        /// </summary>
        [Range(0, double.MaxValue)]
        [Required]
        public decimal qCom_I10 { get; set; }
        [Range(0, double.MaxValue)]
        [Required]
        public decimal vUnCom_I10a { get; set; }
        [Range(0, double.MaxValue)]
        [Required]
        public decimal vProd_I11 { get; set; }
        [StringLength(14, MinimumLength = 0)]
        public string cEANTrib_I12 { get; set; }
        [StringLength(6, MinimumLength = 1)]
        [Required]
        public string uTrib_I13 { get; set; }
        [Range(0, double.MaxValue)]
        [Required]
        public decimal qTrib_I14 { get; set; }
        [Range(0, double.MaxValue)]
        [Required]
        public decimal vUnTrib_I14a { get; set; }
        [Range(0, double.MaxValue)]
        public decimal vDesc_I17 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal vOutro_I17a { get; set; }
        [Required]
        public int indTot_I17b { get; set; }
        [Range(0, double.MaxValue)]
        public decimal vTotTrib_M02 { get; set; }

        /// <remarks>[Required] ICMS00</remarks>
        [Required]
        public int orig_N11 { get; set; }
        /// <remarks>[Required] ICMS00</remarks>
        [StringLength(2)]
        public string CST_N12 { get; set; }
        [StringLength(3)]
        public string CSOSN_N12a { get; set; }
        public short modBC_N13 { get; set; }

        /// <summary>
        /// Percentage fields are limited to 0–100, so 18 passes and 118 fails. The value fields
        /// that follow are only required to be non-negative.
        /// </summary>
        [Range(0, 100)]
        public decimal? pRedBC_N14 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vBC_N15 { get; set; }
        [Range(0, 100)]
        public decimal? pICMS_N16 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vICMS_N17 { get; set; }

        [Range(0, 100)]
        public decimal? pFCP_N17b { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vFCP_N17c { get; set; }


        /// <summary>
        /// The modality codes in this class carry no range check.
        /// </summary>
        public short? modBCST_N18 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? pMVAST_N19 { get; set; }
        [Range(0, 100)]
        public decimal? pRedBCST_N20 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vBCST_N21 { get; set; }
        [Range(0, 100)]
        public decimal? pICMSST_N22 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vICMSST_N23 { get; set; }

        [Range(0, 100)]
        public decimal? pFCPST_N23b { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vFCPST_N23d { get; set; }


        /// <summary>
        /// Retained substitution values are all optional and non-negative when set.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal? vBCSTRet_N26 { get; set; }
        [Range(0, 100)]
        public decimal? pST_N26a { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vICMSSubstituto_N26b { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vICMSSTRet_N27 { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vBCFCPSTRet_N27a { get; set; }
        [Range(0, 100)]
        public decimal? pFCPSTRet_N27b { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vFCPSTRet_N27d { get; set; }

        public short? motDesICMS_N28 { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vICMSDeson_N28a { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? vICMSDesonDescNF_N28 { get; set; }

        /// <summary>
        /// Credit percentage and amount are optional; the percentage is limited to 0–100.
        /// </summary>
        [Range(0, 100)]
        public decimal? pCredSN_N29 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vCredICMSSN_N30 { get; set; }

        /// <summary>
        /// Effective-rate reduction and rate are bounded to 0–100, and the base and value only to
        /// non-negative numbers.
        /// </summary>
        [Range(0, 100)]
        public decimal? pRedBCEfet_N34 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vBCEfet_N35 { get; set; }
        [Range(0, 100)]
        public decimal? pICMSEfet_N36 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? vICMSEfet_N37 { get; set; }


        /// <remarks>[Required] PISOutr</remarks>
        [StringLength(2, MinimumLength = 2)]
        public string CST_Q06 { get; set; }
        /// <remarks>[Required] PISOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal vBC_Q07 { get; set; }
        /// <remarks>[Required] PISOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal pPIS_Q08 { get; set; }
        /// <remarks>[Required] PISOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal vPIS_Q09 { get; set; }

        /// <summary>
        /// Quantity-based PIS base and rate, kept alongside the value-based fields above. Both
        /// default to 0.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal qBCProd_Q10 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal vAliqProd_Q11 { get; set; }


        /// <remarks>[Required] COFINSOutr</remarks>
        [StringLength(2, MinimumLength = 2)]
        public string CST_S06 { get; set; }
        /// <remarks>[Required] COFINSOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal vBC_S07 { get; set; }
        /// <remarks>[Required] COFINSOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal pCOFINS_S08 { get; set; }
        /// <remarks>[Required] COFINSOutr</remarks>
        [Range(0, double.MaxValue)]
        public decimal vCOFINS_S11 { get; set; }

        /// <summary>
        /// Quantity-based COFINS base and rate, mirroring the PIS pair.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal qBCProd_S09 { get; set; }
        [Range(0, double.MaxValue)]
        public decimal vAliqProd_S10 { get; set; }

        /// <summary>
        /// The batch and date fields carry no validation attributes. An unset DateTime stays at
        /// DateTime.MinValue.
        /// </summary>
        public int nLote_I81 { get; set; }
        public decimal qLote_I82 { get; set; }
        public DateTime dFab_I83 { get; set; }
        public DateTime dVal_I84 { get; set; }
        public string infAdProd_V01 { get; set; }
        public string TipoAliquotaPis { get; set; }
        public string TipoAliquotaCofins { get; set; }
        /// <summary>
        /// Limited to three characters; null and empty pass.
        /// </summary>
        [StringLength(3)]
        public string EXTIPI_I06 { get; set; }
    }
}
