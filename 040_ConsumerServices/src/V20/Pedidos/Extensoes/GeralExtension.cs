/*
 * Extension helpers for order services. One builds a notification parameter from an operation's
 * origin and station name. The other checks that an order's item summary has not changed since
 * payment.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using System.Transactions;

namespace Consumer.Services.V20.Pedidos.Extensoes
{
    public static class GeralExtension
    {
        public static MensagemNotificacaoParam CriarMensagemNotificacao(this OrigemBaseParam self, AlteracoesPedido alteracao)
        {
            MensagemNotificacaoParam _param = new MensagemNotificacaoParam()
            {
                Alteracao = alteracao,
                OrigemOperacao = self.OrigemOperacao,
                NomeEstacao = self.NomeEstacao
            };
            return _param;
        }

        /// <summary>
        /// Compares the earlier summary (self) with the current one. A different item count or a
        /// different total sum throws the same RuleValidationException, so the caller cannot tell
        /// which field changed. For example, 3 items summing 30.00 followed by 3 items summing
        /// 32.00 fails on the sum alone.
        /// </summary>
        public static void ValidarResumoItens(this ResumoItens self, ResumoItens atual)
        {
            if (self.Quantidade != atual.Quantidade)
                throw new RuleValidationException("Houve alteração nos itens após o pagamento.");

            if (self.SomaValorTotal != atual.SomaValorTotal)
                throw new RuleValidationException("Houve alteração nos itens após o pagamento.");
        }
    }
}
