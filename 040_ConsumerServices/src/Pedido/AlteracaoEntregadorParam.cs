/*
 * Options for changing a delivery person: a message flag that defaults to true, and a confirmation
 * callback.
 */
using System;

namespace Consumer.Services.Pedido
{
    public class AlteracaoEntregadorParam
    {
        public bool InsereMensagemMudancaEntregador { get; set; } = true;

        public Func<bool> PerguntaConfirmacao { get; set; }
    }
}
