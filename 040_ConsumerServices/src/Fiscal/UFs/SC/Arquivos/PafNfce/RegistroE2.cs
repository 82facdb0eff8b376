/*
 * Describes one E2 record as fixed-width text fields, where StringLength with equal minimum and
 * maximum allows each value only one exact length when the object is validated. The contributor
 * CNPJ is static, unlike the per-product fields, so every E2 instance shares the single value set
 * on the class.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro E2 - Identificação das Mercadorias ou Produtos e de seus Estoques
    /// </summary>
    public class RegistroE2
    {
        public static string Tipo => "E2";

        /// <summary>
        /// Static: assigning it changes the CNPJ seen by every E2 record at once.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public static string Cnpj { get; set; }        

        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// Código que identifica o produto no PDV
        /// </summary>
        public string CodigoPDVProduto { get; set; }

        [StringLength(7, MinimumLength = 7)]
        public string Cest { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string Ncm { get; set; }

        [StringLength(50, MinimumLength = 50)]
        public string Descricao { get; set; }

        [StringLength(6, MinimumLength = 6)]
        public string Unidade { get; set; }

        [StringLength(1, MinimumLength = 1)]
        [Description("Informação de estoque positivo (+) ou negativo(-)")]
        public string MensuracaoEstoque { get; set; }

        /// <summary>
        /// Nine characters exactly, including any padding the caller adds around the digits; the
        /// sign is kept apart in the one-character field above.
        /// </summary>
        [StringLength(9, MinimumLength = 9)]
        [Description("Quantidade da mercadoria ou produto constante no estoque, com três casas decimais")]
        public string QuantidadeEstoque { get; set; }

        [StringLength(8, MinimumLength = 8)]
        [Description("Data em que o arquivo foi solicitado")]
        public string DataEmissao { get; set; }

        [StringLength(8, MinimumLength = 8)]
        [Description("Data da posição do estoque")]
        public string DataEstoque { get; set; }
    }
}
