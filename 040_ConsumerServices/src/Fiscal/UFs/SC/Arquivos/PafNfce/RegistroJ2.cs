/*
 * Models one J2 line as fixed-length strings whose StringLength bounds give each field exactly one
 * allowed width. From product code through net value, the fields and widths match those of D3.
 * After them come a partial totalizer, the decimal-place counts and the NFC-e number, series and
 * access key. Tipo and Cnpj are static, so they are the same for all J2 instances.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro J2 - Registro das vendas efetuadas por Emissão em Contingencia Off-line
    /// </summary>
    public class RegistroJ2
    {
        public static string Tipo => "J2";

        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public static string Cnpj { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string DataEmissaoContingencia { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string NumeroItem { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string CodigoProduto { get; set; }

        [StringLength(100, MinimumLength = 100)]
        public string Descricao { get; set; }

        [StringLength(7, MinimumLength = 7)]
        public string Quantidade { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string Unidade { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string ValorUnitario { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string DescontoItem { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string AcrescimoItem { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string ValorLiquido { get; set; }

        /// <summary>
        /// At this point D3 has tax situation, rate and cancellation fields; J2 has this single
        /// seven-character field instead.
        /// </summary>
        [StringLength(7, MinimumLength = 7)]
        public string TotalizadorParcial { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecQuantidade { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecValorUnitario { get; set; }

        [StringLength(10, MinimumLength = 10)]
        public string NumeroNfce { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string SerieNfce { get; set; }

        /// <summary>
        /// Exactly 44 characters; StringLength treats null as valid, so an unset key passes
        /// validation while a shorter one fails.
        /// </summary>
        [StringLength(44, MinimumLength = 44)]
        public string ChaveAcesso { get; set; }
    }
}
