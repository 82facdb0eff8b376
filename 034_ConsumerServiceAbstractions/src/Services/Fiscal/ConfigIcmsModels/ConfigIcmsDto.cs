/*
 * ICMS tax configuration with a short key, name, CFOP, origin, tax situation code and rates for
 * normal, ST, FCP, exemption and effective values. Rates are limited to 0–100, amounts to zero or
 * more, and every limit applies only when DataAnnotations validation runs.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.ConfigIcmsModels
{
    public class ConfigIcmsDto
    {
        /// <summary>
        /// The key is a short, so at most 32767 positive codes exist.
        /// </summary>
        [Key]
        public short Codigo { get; set; }

        [Required, StringLength(255)]
        public string Nome { get; set; }

        public short Cfop { get; set; }

        public short OrigemMercadoria { get; set; }

        /// <summary>
        /// Required and between 2 and 3 characters: "00" and "101" pass, "1" and "1010" fail.
        /// </summary>
        [Required, StringLength(3, MinimumLength = 2)]
        public string SituacaoTributaria { get; set; }

        public short? CodigoModalidadeBCIcms { get; set; }

        /// <summary>
        /// Range accepts null, so unset percentages pass. A set value of 120 fails, while 0 and 100
        /// pass.
        /// </summary>
        [Range(0, 100)]
        public decimal? PercentualReducaoBCIcms { get; set; }

        /// <summary>
        /// Nullable, so a configuration may or may not be tied to one product.
        /// </summary>
        public int? CodigoProduto { get; set; }

        [Range(0, 100)]
        public decimal? AliquotaIcms { get; set; }

        [Range(0, 100)]
        public decimal? PercFcp { get; set; }

        public short? CodigoModalidadeBCIcmsST { get; set; }

        [Range(0, 100)]
        public decimal? PercMvaST { get; set; }

        [Range(0, 100)]
        public decimal? PercReduBCIcmsST { get; set; }

        [Range(0, 100)]
        public decimal? AliquotaIcmsST { get; set; }

        [Range(0, 100)]
        public decimal? PercFcpST { get; set; }

        /// <summary>
        /// DisplayName supplies the label shown in validation messages instead of the property
        /// name.
        /// </summary>
        [DisplayName("Valor da BC do ICMS ST retido")]
        [Range(0, double.MaxValue)]
        public decimal? ValBCIcmsSTRet { get; set; }

        [Range(0, 100)]
        public decimal? AliquotaSupConsumidor { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? ValIcmsProprioSub { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? ValIcmsSTRet { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? ValBCFcpSTRet { get; set; }

        [Range(0, 100)]
        public decimal? PercFcpSTRet { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? ValFcpSTRet { get; set; }

        public short? CodigoMotivoIcmsDesnonerado { get; set; }

        [Range(0, 100)]
        public decimal? PercIcmsDeson { get; set; }

        /// <summary>
        /// A non-nullable short, unlike the nullable fields around it, so it reads 0 when not set.
        /// </summary>
        public short IcmsDesonDiminuiValorNF { get; set; }

        [Range(0, 100)]
        public decimal? PercCreditoSN { get; set; }

        [Range(0, 100)]
        public decimal? PercReduBCEfet { get; set; }

        [Range(0, 100)]
        public decimal? PercIcmsEfet { get; set; }
    }
}
