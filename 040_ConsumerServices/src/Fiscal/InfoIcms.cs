/*
 * Flat holder of ICMS settings, filled from a CONFIGICMS row by InfoIcmsHelper.CarregarConfigIcms.
 */
using System;

namespace Consumer.Services.Fiscal
{
    public class InfoIcms
    {
        /// <summary>
        /// CarregarConfigIcms does not set Codigo or Nome, so there they keep their defaults, 0 and
        /// null.
        /// </summary>
        public Int16 Codigo { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Cfop, the origin and the base-calculation modality are non-nullable, unlike the decimal?
        /// rates and amounts, which stay null when absent.
        /// </summary>
        public Int16 Cfop { get; set; }
        public short OrigemMercadoria_N11 { get; set; }
        public string SituacaoTributaria_N12 { get; set; }
        public short ModalidadeBaseCalculoIcms_N13 { get; set; }
        public decimal? PercentualReducaoBCIcms_N14 { get; set; }
        public decimal? AliquotaIcms_N16 { get; set; }
        public decimal? PercentualFCP_N17b { get; set; }
        public short? ModalidadeBaseCalculoIcmsST_N18 { get; set; }
        public decimal? PercentualMVAST_N19 { get; set; }
        public decimal? PercentualReducaoBCIcmsST_N20 { get; set; }
        public decimal? AliquotaIcmsST_N22 { get; set; }
        public decimal? PercentualFCPST_N23b { get; set; }

        public decimal? ValorBCIcmsSTRetido_N26 { get; set; }
        public decimal? AliquotaSupConsumidor_N26a { get; set; }
        public decimal? ValorIcmsProprioSub_N26b { get; set; }

        public decimal? ValorIcmsSTRet_N27 { get; set; }
        public decimal? ValorBCFCPSTRet_N27a { get; set; }
        public decimal? valorFCPSTRet_N27d { get; set; }
        public decimal? PercentualFCPSTRet_N27b { get; set; }

        public short? MotivoIcmsDeson_N28 { get; set; }
        /// <summary>
        /// CarregarConfigIcms always leaves this amount null; only the matching percentage is
        /// copied.
        /// </summary>
        public decimal? ValorIcmsDeson_N28a { get; set; }
        public decimal? PercentualIcmsDeson_N28a { get; set; }

        public decimal? PercentualCreditoSN_N29 { get; set; }
        public decimal? PercentualRedBCEfet_N34 { get; set; }
        public decimal? PercentualICMSEfet_N36 { get; set; }

        /// <summary>
        /// Kept as a short copied straight from the row, not a bool.
        /// </summary>
        public short IcmsDesonDiminuiValorNF { get; set; }

    }
}
