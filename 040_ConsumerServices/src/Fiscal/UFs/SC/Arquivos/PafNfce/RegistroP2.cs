using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro P2 - Identificação das Mercadorias ou Serviços na Plataforma
    /// </summary>
    public class RegistroP2
    {
        /// <summary>
        /// Static type code for the product table lines.
        /// </summary>
        public static string Tipo => "P2";
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public static string Cnpj { get; set; }

        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// Código que identifica a mercadoria ou serviço na plataforma dentro da loja
        /// </summary>
        public string CodigoPDVProduto { get; set; }

        /// <summary>
        /// Unlike E2, this field and the following ones up to IndicadorProducao have only a maximum
        /// length. Shorter or empty values pass validation.
        /// </summary>
        [StringLength(7)]
        /// <summary>
        /// Código CEST (Código Especificador da Substituição Tributária) do produto conforme a lista de códigos disponibilizada no Convênio ICMS 92/15
        /// </summary>
        public string Cest { get; set; }

        [StringLength(8)]
        /// <summary>
        /// Código NCM (Nomenclatura Comum de Mercosul) do produto conforme a lista disponibilizada pelo Anexo Único da TIPI
        /// </summary>
        public string Ncm { get; set; }

        [StringLength(50)]
        /// <summary>
        /// Texto completo que descreve a mercadoria e/ou o serviço
        /// </summary>
        public string Descricao { get; set; }

        [StringLength(6)]
        public string Unidade { get; set; }

        /// <summary>
        /// Maximum length only, so an empty value passes validation.
        /// </summary>
        [StringLength(1)]
        public string IndicadorArredondamento { get; set; }

        [StringLength(1)]
        public string IndicadorProducao { get; set; }

        /// <summary>
        /// Exact width again from here on. It expects one of the SituacoesTributariasRelatorio
        /// codes.
        /// </summary>
        [StringLength(1, MinimumLength = 1)]
        public string SituacaoTributaria { get; set; }

        [StringLength(4, MinimumLength = 4)]
        public string Aliquota { get; set; }

        /// <summary>
        /// 12 positions, wider than the 8 used for ValorUnitario in D3, J2 and S3.
        /// </summary>
        [StringLength(12, MinimumLength = 12)]
        public string ValorUnitario { get; set; }
    }
}
