/*
 * Describes one payment of an order: method, card brand and issuer codes, status, instalments,
 * change amount, value and discount, with online-payment details in a nested MdPagamentoOnlineDto.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de Pagamento </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPagamentoDto
    {
        #region Código Classe

        public long Codigo { get; set; }
        public long CodigoPedido { get; set; }
        /// <summary>
        /// Codes and their description strings travel side by side; nothing here keeps them in
        /// step.
        /// </summary>
        public int CodigoMetodoPagto { get; set; }
        public string DescricaoMetodoPagto { get; set; }
        public int? CodigoBandeira { get; set; }
        public string DescricaoBandeira { get; set; }
        public int? CodigoEmissor { get; set; }
        public int CodigoStatusPagamento { get; set; }
        public string DescricaoStatusPagamento { get; set; }
        public int QtdParcela { get; set; }
        /// <summary>
        /// Nullable, so null means no change amount was given, distinct from 0.
        /// </summary>
        public decimal? TrocoPara { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorDesconto { get; set; }
        public MdPagamentoOnlineDto MdPagamentoOnlineDto { get; set; }

        /// <summary>
        /// Each of the four Obsolete properties makes the compiler warn wherever it is used, while
        /// serializers still read and write them.
        /// </summary>
        [Obsolete("Usar objeto MdPagamentoOnlineDto, remover após término de suporte das versões 12.x")]
        public string AutorizacaoPagementoOnline { get; set; }

        [Obsolete("Usar objeto MdPagamentoOnlineDto, remover após término de suporte das versões 12.x")]
        public string NSUPagementoOnline { get; set; }

        [Obsolete("Usar objeto MdPagamentoOnlineDto, remover após término de suporte das versões 12.x")]
        public string TIDPagementoOnline { get; set; }

        [Obsolete("Usar objeto MdPagamentoOnlineDto, remover após término de suporte das versões 12.x")]
        public int? RiscoAntiFraude { get; set; }

        #endregion Código Classe
    }
}
