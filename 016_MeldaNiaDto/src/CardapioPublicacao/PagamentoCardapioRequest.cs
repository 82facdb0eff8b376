/*
 * Holds the payment setup: on/off flags for online card, Pix, pay-on-delivery and mandatory CPF,
 * the chosen online provider, accepted methods, per-provider config objects and a session
 * identifier.
 */
using MeldaNia.Common;
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class PagamentoCardapioRequest
    {
        // Meios de Pagamento
        public bool HabilitarPagamentoInternet { get; set; }

        public bool HabilitarCartaoCreditoOnline { get; set; }
        public bool HabilitarPixOnline { get; set; }
        public string PixOnlineToken { get; set; }
        public bool HabilitarPagamentoEntrega { get; set; }
        public bool HabilitarCpfObrigatorio { get; set; }
        /// <summary>
        /// Null leaves no online provider chosen; both provider config objects travel in the
        /// request whatever this value is.
        /// </summary>
        public MeioPagamentoOnline? MeioPagamentoOnline { get; set; }
        public ICollection<MdMetodoPagamentoDto> MdMetodoPagamentoDto { get; set; }

        public MdPagamentoOnlineCieloDto MdPagamentoOnlineCieloConfig { get; set; }
        public MdPagamentoOnlinePagSeguroDto MdPagamentoOnlinePagSeguroConfig { get; set; }
        public int? PaymentHubVersion { get; set; }

        public string IdentificadorSessao { get; set; }
    }
}
