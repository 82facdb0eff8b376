/*
 * Input for creating a cash operation: type code, amount, user, note, payment method and optional
 * moment.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Financas.CaixaModels
{
    public class CriacaoOperacaoParam
    {
        public string Tipo { get; set; }
        public decimal Valor { get; set; }
        public int CodigoUsuario { get; set; }
        public string Observacao { get; set; }
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// Nullable, so the caller can leave the moment unset and let the consumer of this model
        /// choose one.
        /// </summary>
        public DateTime? Momento { get; set; }
    }
}
