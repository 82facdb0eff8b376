/*
 * Empties a fixed set of tables by running a long, ordered list of SQL commands built by
 * ClearDbQuery. GetCommands gathers each factory's commands into one list in a set sequence. Clear
 * then runs them one at a time through the inherited ExecutarUpdateInterno, on the connection
 * given to the constructor. The first database error stops the run: the failing SQL text is logged
 * and the exception is rethrown, so the commands after it never execute.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Consumer.Abstractions.Data.Sql;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using Consumer.Utils.Extensions.Logging;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Command repository behind IClearCmdRepository. In the code here it holds no state of its own
    /// beyond what CmdRepositoryModel keeps.
    /// </summary>
    public class ClearCmdRepository
        : CmdRepositoryModel, IClearCmdRepository
    {
        public ClearCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Builds the full command list fresh on each call. A ClearDbQuery factory may contribute
        /// several commands, which is why AddRange is used. List order is execution order, so where
        /// a new entry goes decides which tables have already been emptied when its command runs.
        /// </summary>
        private IEnumerable<ISqlCmd> GetCommands()
        {
            var commands = new List<ISqlCmd>();

            commands.AddRange(ClearDbQuery.CreateLimparConfigLocal());
            commands.AddRange(ClearDbQuery.CreateLimparFdbService());
            commands.AddRange(ClearDbQuery.CreateLimparFilaMensagem());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoAtualizacao());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoBackup());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoChamada());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoPush());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoRestauracao());
            commands.AddRange(ClearDbQuery.CreateLimparHistoricoSms());
            commands.AddRange(ClearDbQuery.CreateLimparLog());
            commands.AddRange(ClearDbQuery.CreateLimparLogAlteracao());
            commands.AddRange(ClearDbQuery.CreateLimparMesaComandaBloqueada());
            commands.AddRange(ClearDbQuery.CreateLimparNfeSerie());
            commands.AddRange(ClearDbQuery.CreateLimparNfSerie());
            commands.AddRange(ClearDbQuery.CreateLimparSerieEstacaoNfce());
            commands.AddRange(ClearDbQuery.CreateLimparSincronizacaoBackup());
            commands.AddRange(ClearDbQuery.CreateLimparSituacaoBackup());
            commands.AddRange(ClearDbQuery.CreateLimparPedidoSenha());
            // Throughout the list, a history or detail table runs before the table it goes with.
            // Here SolicNfInfoHist runs before SolicNfInfo. Further down, NfItemCofins, NfItemIcms
            // and NfItemPis run before NfItem, and NfItem runs before NfInfo.
            commands.AddRange(ClearDbQuery.CreateLimparSolicNfInfoHist());
            commands.AddRange(ClearDbQuery.CreateLimparSolicNfInfo());
            commands.AddRange(ClearDbQuery.CreateLimparNFInutilizada());
            commands.AddRange(ClearDbQuery.CreateLimparSolicEmiCupomFiscalHist());
            commands.AddRange(ClearDbQuery.CreateLimparSolicEmiCupomFiscal());
            commands.AddRange(ClearDbQuery.CreateLimparEventoNfce());
            commands.AddRange(ClearDbQuery.CreateLimparSolicPagamentoFiscal());
            commands.AddRange(ClearDbQuery.CreateLimparNfce());
            commands.AddRange(ClearDbQuery.CreateLimparNfeSolicitacaoHistorico());
            commands.AddRange(ClearDbQuery.CreateLimparNfeSolicitacao());
            commands.AddRange(ClearDbQuery.CreateLimparNfe());
            commands.AddRange(ClearDbQuery.CreateLimparNfReferencia());
            commands.AddRange(ClearDbQuery.CreateLimparNfItemCofins());
            commands.AddRange(ClearDbQuery.CreateLimparNfItemIcms());
            commands.AddRange(ClearDbQuery.CreateLimparNfItemPis());
            commands.AddRange(ClearDbQuery.CreateLimparNfItem());
            commands.AddRange(ClearDbQuery.CreateLimparNfPagamento());
            commands.AddRange(ClearDbQuery.CreateLimparNfInfoIntermed());
            commands.AddRange(ClearDbQuery.CreateLimparNfInfoDestinatario());
            commands.AddRange(ClearDbQuery.CreateLimparNfInfo());
            // The campaign item, statement and contact tables all run before Campanha itself.
            commands.AddRange(ClearDbQuery.CreateLimparCampanhaItemCompra());
            commands.AddRange(ClearDbQuery.CreateLimparCampanhaItemTroca());
            commands.AddRange(ClearDbQuery.CreateLimparCampanhaExtrato());
            commands.AddRange(ClearDbQuery.CreateLimparCampanhaContato());
            commands.AddRange(ClearDbQuery.CreateLimparCampanha());
            commands.AddRange(ClearDbQuery.CreateLimparComboItemOpcao());
            commands.AddRange(ClearDbQuery.CreateLimparComboItem());
            // Stock movements are emptied before Estoque.
            commands.AddRange(ClearDbQuery.CreateLimparEstoqueMovimentacao());
            commands.AddRange(ClearDbQuery.CreateLimparEstoque());
            // These order-integration tables run before the payment, cash and order tables below.
            // OrderIntegration comes after its cancellation, event, JSON, local-link, shipping and
            // fault-item tables.
            commands.AddRange(ClearDbQuery.CreateLimparMeldaNiaPedido());
            commands.AddRange(ClearDbQuery.CreateLimparIfoodPedidoEvento());
            commands.AddRange(ClearDbQuery.CreateLimparIfoodPedidoItem());
            commands.AddRange(ClearDbQuery.CreateLimparIfoodPedido());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegrationCancellation());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegrationEvents());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegrationJson());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegrationLocalLink());
            commands.AddRange(ClearDbQuery.CreateLimparOrderShipping());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegrationFaultItem());
            commands.AddRange(ClearDbQuery.CreateLimparOrderIntegration());
            commands.AddRange(ClearDbQuery.CreateLimparPagamentoParcial());
            commands.AddRange(ClearDbQuery.CreateLimparPagamentoPrevisto());
            commands.AddRange(ClearDbQuery.CreateLimparPagamentoContaCorrente());
            commands.AddRange(ClearDbQuery.CreateLimparSolicitacaoPagamento());
            commands.AddRange(ClearDbQuery.CreateLimparTefTranPayGo());
            commands.AddRange(ClearDbQuery.CreateLimparCaixaOperacao());
            commands.AddRange(ClearDbQuery.CreateLimparCaixa());
            commands.AddRange(ClearDbQuery.CreateLimparContaPagar());
            commands.AddRange(ClearDbQuery.CreateLimparContaBancaria());
            commands.AddRange(ClearDbQuery.CreateLimparFornecedor());
            // Every ItemPedido companion table runs before ItemPedido. ItemPedido, Delivery and
            // the other Pedido tables all run before Pedido, which ends this group.
            commands.AddRange(ClearDbQuery.CreateLimparItemPedidoFiscal());
            commands.AddRange(ClearDbQuery.CreateLimparItemPedidoFicha());
            commands.AddRange(ClearDbQuery.CreateLimparItemPedidoPromocao());
            commands.AddRange(ClearDbQuery.CreateLimparItemPedidoTransf());
            commands.AddRange(ClearDbQuery.CreateLimparItemPedidoWizardOpcao());
            commands.AddRange(ClearDbQuery.CreateLimparItemPedido());
            commands.AddRange(ClearDbQuery.CreateLimparDelivery());
            commands.AddRange(ClearDbQuery.CreateLimparPedidoCardapio());
            commands.AddRange(ClearDbQuery.CreateLimparPedidoGrupoEntrega());
            commands.AddRange(ClearDbQuery.CreateLimparPedidoImpressao());
            commands.AddRange(ClearDbQuery.CreateLimparPedidoMesa());
            commands.AddRange(ClearDbQuery.CreateLimparPedido());
            // Promotions and coupons follow the same pattern: schedule and product-detail rows
            // first, then Promocao or Cupom.
            commands.AddRange(ClearDbQuery.CreateLimparPromocaoAgenda());
            commands.AddRange(ClearDbQuery.CreateLimparPromocaoProdutoDetalhe());
            commands.AddRange(ClearDbQuery.CreateLimparPromocao());
            commands.AddRange(ClearDbQuery.CreateLimparCupomAgenda());
            commands.AddRange(ClearDbQuery.CreateLimparCupomProdutoDetalhe());
            commands.AddRange(ClearDbQuery.CreateLimparCupom());
            commands.AddRange(ClearDbQuery.CreateLimparFormaPagamentoPrazo());
            commands.AddRange(ClearDbQuery.CreateLimparGrupoEntrega());
            commands.AddRange(ClearDbQuery.CreateLimparPos());
            // Addresses, contact tags and client integrations run before Cliente, and Tag comes
            // after Cliente.
            commands.AddRange(ClearDbQuery.CreateLimparEndereco());
            commands.AddRange(ClearDbQuery.CreateLimparContatoTag());
            commands.AddRange(ClearDbQuery.CreateLimparClienteIntegracao());
            commands.AddRange(ClearDbQuery.CreateLimparCliente());
            commands.AddRange(ClearDbQuery.CreateLimparTag());
            commands.AddRange(ClearDbQuery.CreateLimparTaxaEntregaCep());
            commands.AddRange(ClearDbQuery.CreateLimparTaxaEntregaPoligono());
            commands.AddRange(ClearDbQuery.CreateLimparTaxaEntrega());
            // As written, WizardOpcao runs before Wizard and WizardPergunta runs after it.
            commands.AddRange(ClearDbQuery.CreateLimparWizardOpcao());
            commands.AddRange(ClearDbQuery.CreateLimparWizard());
            commands.AddRange(ClearDbQuery.CreateLimparWizardPergunta());
            // The product companion tables (details, prices, sizes, labels, complements) all run
            // before Produto.
            commands.AddRange(ClearDbQuery.CreateLimparProdutoDetalheWizard());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoFicha());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoNfReclas());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoPreco());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoTamanhos());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoComplementoEtiqueta());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoDetalheComplemento());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoDetalhe());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoTamanho());
            commands.AddRange(ClearDbQuery.CreateLimparProdutoPersonalizado());
            commands.AddRange(ClearDbQuery.CreateLimparProduto());
            // The label tables run before Complemento.
            commands.AddRange(ClearDbQuery.CreateLimparEtiquetaComplemento());
            commands.AddRange(ClearDbQuery.CreateLimparEtiquetaObservacao());
            commands.AddRange(ClearDbQuery.CreateLimparEtiqueta());
            commands.AddRange(ClearDbQuery.CreateLimparComplemento());
            commands.AddRange(ClearDbQuery.CreateLimparConfigIcms());
            commands.AddRange(ClearDbQuery.CreateLimparCozinha());
            commands.AddRange(ClearDbQuery.CreateLimparObservacao());
            commands.AddRange(ClearDbQuery.CreateLimparDeliveryHubConfig());
            commands.AddRange(ClearDbQuery.CreateLimparConfigEstacao());
            commands.AddRange(ClearDbQuery.CreateLimparTefConfig());
            commands.AddRange(ClearDbQuery.CreateLimparNotificacaoLeitura());
            commands.AddRange(ClearDbQuery.CreateLimparNotificacao());
            // Estacao is the last table emptied, after the station and TEF configuration tables
            // above it.
            commands.AddRange(ClearDbQuery.CreateLimparEstacao());

            return commands;
        }

        /// <summary>
        /// Runs the commands in list order with no retry. A DbException ends the loop and leaves
        /// every later command unexecuted. Exceptions of other types pass straight up without being
        /// logged.
        /// </summary>
        public void Clear()
        {
            var commands = GetCommands();
            foreach (var item in commands)
            {
                try
                {
                    ExecutarUpdateInterno(item);
                }
                catch (DbException)
                {
                    // Logs the SQL of the failing command so the table involved can be identified.
                    // When Logger is null the logging is skipped, but the error is still rethrown.
                    Logger?.WriteInfo(item.SqlText);
                    // A bare throw passes the original exception and its stack trace on to the
                    // caller.
                    throw;
                }
            }
        }
    }
}
