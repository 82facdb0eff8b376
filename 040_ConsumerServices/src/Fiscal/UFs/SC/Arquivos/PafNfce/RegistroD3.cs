/*
 * Holds one D3 line as a set of string fields, each marked with a StringLength whose minimum
 * equals its maximum, so DataAnnotations validation accepts only values of exactly that width.
 * Tipo is a static constant rather than a field, so it is the same for every instance. Numbers and
 * dates are kept as text, so callers must format and pad them before assigning.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro D3 - Identificação dos Itens do Cupom Fiscal
    /// </summary>
    public class RegistroD3
    {
        public static string Tipo => "D3";

        [StringLength(13, MinimumLength = 13)]
        public string Numero { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string DataInclusao { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string NumeroSequencialItem { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string CodigoProduto { get; set; }

        [StringLength(100, MinimumLength = 100)]
        public string Descricao { get; set; }

        /// <summary>
        /// Seven characters exactly: a bare "5" would fail a validation run, while the same
        /// quantity widened to seven characters passes.
        /// </summary>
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

        [StringLength(1, MinimumLength = 1)]
        public string SituacaoTributaria { get; set; }

        [StringLength(4, MinimumLength = 4)]
        public string Aliquota { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string IndicadorCancelamento { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecQuantidade { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string CasasDecValorUnitario { get; set; }
    }
}
