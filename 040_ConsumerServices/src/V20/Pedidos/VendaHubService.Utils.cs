/*
 * Adds order maintenance to the sale hub service: checking that an order's totals and payments
 * agree, deleting an empty order with its payments, recalculating item and order values, and
 * posting change notifications. Each public method opens its own unit from Logger and DbSettings,
 * builds sub-services from Factory over that same unit, and disconnects it in finally. Failures
 * are signalled through ThrowWhenFalse or thrown exceptions, then caught and returned as a failed
 * response rather than rethrown. Where a transaction was started, finally commits it only when a
 * result exists and reports success, and otherwise rolls it back.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using CALVONO.Consumer.Data.Enumeradores;
using Consumer.Resources.App.Forms;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Common.Idiomas.Extensions;

namespace Consumer.Services.V20.Pedidos;

public partial class VendaHubService : HubService, IVendaHubService
{
    /// <summary>
    /// Runs three checks and collects every mismatch instead of stopping at the first, so the
    /// caller sees all problems together. Only failures of the lookups themselves abort, through
    /// ThrowWhenFalse. A caller that already knows the on-account amount passes it in valorFiado,
    /// which skips the ledger query.
    /// </summary>
    private IExecutionResponse ValidarValoresInternal(IUnitOptions options, int codPedido, decimal? valorFiado)
    {
        var lstErros = new List<string>();

        // All four services share the given options, so they read through the same unit and any
        // transaction the caller has open.
        var pedidoService = Factory.CriarPedidoService(options);
        var pedidoItemService = Factory.CriarItemPedidoService(options);
        var pagamentoService = Factory.CriarPagamentoService(options);
        var contaCorrenteService = Factory.CriarContaCorrenteService(options);

        var resultPedido = pedidoService.Selecionar(codPedido);
        resultPedido.ThrowWhenFalse();

        var resultItens = pedidoItemService.SomarItensPrincipais(codPedido);
        resultItens.ThrowWhenFalse();

        #region ValidarValorItens

        // The stored item total must equal the sum of main items exactly. On a mismatch both
        // numbers are logged and the user is asked to recalculate; nothing is corrected here.
        if (resultPedido.Model.ValorTotalItens != resultItens.Model)
        {
            string msgLog = $"Divergência no total - Pedido {codPedido}: ValorTotalItens={resultPedido.Model.ValorTotalItens} - Soma dos Itens={resultItens.Model}";
            Logger?.WriteInfo(msgLog);

            string msgErro = "Não foi possível validar o total do pedido. Por favor, selecione a opção para recalcular o pedido.";
            lstErros.Add(msgErro);
        }

        #endregion

        #region ValidarValorPagar

        var resultPagamento = pagamentoService.SomarPagamentoPedido(codPedido);
        resultPagamento.ThrowWhenFalse();

        if (valorFiado == null)
        {
            var resultFiado = contaCorrenteService.SomarLancamentoPedido(codPedido);
            resultFiado.ThrowWhenFalse();
            valorFiado = resultFiado.Model;
        }

        // A null order total counts as 0, and the amount paid is payments plus the on-account
        // amount. For example, a total of 100 with 70 in payments and 30 on account passes. With
        // 60 in payments, 90 paid is reported against 100 due.
        var valorPagar = resultPedido.Model.ValorTotal ?? 0;
        var valorPago = resultPagamento.Model + valorFiado.Value;

        if (valorPagar != valorPago)
        {
            var msgErro = String.Format(PedidoServiceRes.ValorPagoDivergeValorPagar, valorPago.ToStringLocal(), valorPagar.ToStringLocal());
            lstErros.Add(msgErro);
        }

        #endregion

        #region ValidarPagamentos

        // This result is not thrown on failure. Only its error messages are added, and a null
        // result is tolerated.
        var resultValidarPag = pagamentoService.ValidarPagamentos(codPedido);

        if (resultValidarPag != null && resultValidarPag.ErrorMessages.Count > 0)
        {
            foreach (var erro in resultValidarPag.ErrorMessages)
            {
                lstErros.Add(erro);
            }
        }

        #endregion

        // The collected messages, possibly none, become the returned response, with a summary
        // naming the order.
        return lstErros.CriarResponse($"O pedido {codPedido} possui validações.");
    }

    /// <summary>
    /// An order that still has items is not an error: the method returns true with a message and
    /// deletes nothing. Otherwise the steps run in order: deletion, then the cancellation queue
    /// entry, then the optional notification. A failing step throws and ends the sequence, and the
    /// earlier steps stay in place.
    /// </summary>
    public SingleResponse<bool> ExcluirPedidoSemItens(int codPedido, ExcluirPedidoSemItensParam param)
    {
        IUnitOptions options = null;
        try
        {
            options = UnitUtils.Create(Logger, DbSettings);
            var comumService = Factory.CriarComumPedidoService(options);

            var resultValidacao = ValidarExclusaoPedidoSemItensInternal(options, codPedido, param.CodigoUsuario);
            resultValidacao.ThrowWhenFalse();
            var permitirExcluir = resultValidacao.Model;

            if (permitirExcluir.PossuiItens) return new SingleResponse<bool>(true, "Pedido possui itens.");

            if (!permitirExcluir.PermiteExcluir)
            {
                throw new RuleValidationException("Exclusão não permitida.");
            }

            // The same reason text is stored on the deleted order and sent to the cancellation
            // queue.
            var motivo = "Pedido excluído automaticamente: a opção 'Remover automaticamente pedidos sem consumo' estava ativada no momento da exclusão.";

            // This call commits or rolls back its own transaction before returning. The queue and
            // notification steps below therefore run after the deletion is already settled.
            ExcluirPedidoSemItensInternal(options, codPedido, param, motivo)
                .ThrowWhenFalse();

            comumService.GerenciarFilaCancelamentoPedido(codPedido, motivo)
                .ThrowWhenFalse();

            if (param.InserirMensagemNotificacao)
            {
                var paramMensagemNotificacao = param.CriarMensagemNotificacao(AlteracoesPedido.PedidoExcluido);
                comumService.CriarMensagemNotificacao(codPedido, paramMensagemNotificacao).ThrowWhenFalse();
            }

            return new SingleResponse<bool>(true, PedidosDeliveryRes.PedidoVazioExcluidoAutomaticamente, true);
        }
        catch (ResponseException ex)
        {
            return ex.Response.ToSingleResponse<bool>();
        }
        catch (Exception ex)
        {
            return new SingleResponse<bool>(ex);
        }
        finally
        {
            options?.Disconnect();
        }
    }

    /// <summary>
    /// Posted items take precedence: if any exist, the check stops at once with PossuiItens set.
    /// Otherwise, when the order has an active payment, the user must hold
    /// PDVNP_PodeExcluirSangrias or be admin. A denial is thrown, comes back here as a failed
    /// response, and the caller then throws it.
    /// </summary>
    private SingleResponse<ExclusaoPedidoSemItemModel> ValidarExclusaoPedidoSemItensInternal(IUnitOptions options, int codPedido, int codUsuario)
    {
        try
        {
            var accessService = Factory.CriarAcessoService(options);

            var resultado = new ExclusaoPedidoSemItemModel();

            if (options.Unit.PedidoItem.VerificarItensLancados(codPedido))
            {
                resultado.PossuiItens = true;
                return new SingleResponse<ExclusaoPedidoSemItemModel>(resultado);
            }

            resultado.PossuiItens = false;
            var possuiPagamento = options.Unit.Pagamento.VerificarPagamentoAtivo(codPedido);

            if (possuiPagamento)
            {
                resultado.RequerConfirmacaoPagamento = true;
                accessService.VerificarPermissaoOuAdmin(codUsuario, Permissoes.PDVNP_PodeExcluirSangrias)
                    .ThrowWhenFalse();
            }

            resultado.RequerConfirmacaoPagamento = false;

            return new SingleResponse<ExclusaoPedidoSemItemModel>(resultado);
        }
        catch (RuleValidationException ex)
        {
            Logger?.WriteInfo(ex.Message);
            return new SingleResponse<ExclusaoPedidoSemItemModel>(false, ex.Message);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<ExclusaoPedidoSemItemModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<ExclusaoPedidoSemItemModel>(ex);
        }
    }

    /// <summary>
    /// Deletes every payment of the order and then the order itself inside one transaction, so a
    /// failure at any step rolls back all of them.
    /// </summary>
    private IExecutionResponse ExcluirPedidoSemItensInternal(IUnitOptions options, int codPedido, ExcluirPedidoSemItensParam param, string motivo)
    {
        IExecutionResponse result = null;

        String strTransaction = null;
        try
        {
            var pedidoService = Factory.CriarPedidoService(options);
            var pagamentoService = Factory.CriarPagamentoService(options);

            // The payment list is read before the transaction starts; only the deletions run
            // inside it.
            var pagamentos = options.Unit.Pagamento.ListarPedido(codPedido, true);

            strTransaction = options.Unit.StartTransaction();


            // Payments are removed before the order they belong to, each with the caller's payment
            // exclusion parameters.
            foreach (var pagamento in pagamentos)
            {
                pagamentoService.Excluir(pagamento.CODIGO, param.ExcluirPagamentoParam).ThrowWhenFalse();
            }

            var paramExcExp = new ExclusaoPedidoParam
            {
                CodigoUsuario = param.CodigoUsuario,
                Motivo = motivo
            };

            pedidoService.Excluir(codPedido, paramExcExp).ThrowWhenFalse();

            // Reaching this point without an exception sets the result that the finally block
            // checks before committing.
            result = new ExecutionResponse();
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            result = ex.Response;
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            result = new ExecutionResponse(ex);
        }
        finally
        {
            // A transaction is resolved only if one was opened, so a failure before
            // StartTransaction leaves nothing to commit or roll back.
            if (strTransaction != null)
            {
                if (result != null && result.Success)
                {
                    options.Unit.CommitTransaction(strTransaction);
                }
                else
                {
                    options.Unit.RollbackTransaction(strTransaction);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Recalculates one item and then refreshes its order's totals in a single transaction, and
    /// returns the order update's response.
    /// </summary>
    public IExecutionResponse AtualizarValorItem(int codPedidoItem)
    {
        IExecutionResponse result = null;

        String strTransaction = null;
        IUnitOptions options = null;
        try
        {
            options = UnitUtils.Create(Logger, DbSettings);

            var pedidoService = Factory.CriarPedidoService(options);
            var pedidoItemService = Factory.CriarItemPedidoService(options);

            // The order is resolved from the item before the transaction starts. A missing item or
            // order code throws here, and the general catch turns that into a failed response.
            var codPedido = options.Unit.PedidoItem.Find(codPedidoItem).CODIGOPEDIDO.Value;
            strTransaction = options.Unit.StartTransaction();

            pedidoItemService.RecalcularItem(codPedidoItem).ThrowWhenFalse();

            // The order update's own response becomes the result, so its success alone decides
            // commit or rollback.
            result = pedidoService.AtualizarValores(codPedido);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            result = ex.Response;
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            result = new ExecutionResponse(ex);
        }
        finally
        {
            if (strTransaction != null)
            {
                if (result != null && result.Success)
                {
                    options.Unit.CommitTransaction(strTransaction);
                }
                else
                {
                    options.Unit.RollbackTransaction(strTransaction);
                }
            }

            // Disconnect comes after commit or rollback, so the transaction is settled while the
            // unit is still open.
            options?.Disconnect();
        }
        return result;
    }

    /// <summary>
    /// May validate that the order can be edited, may open a transaction, and may recalculate items
    /// with one of three strategies. It then always recomputes the order totals, and may post a
    /// notification and log the elapsed time.
    /// </summary>
    public IExecutionResponse AtualizarValores(int codPedido, AtualizacaoValorParam param)
    {
        IExecutionResponse result = null;

        String strTransaction = null;
        var tipoUtilizado = Siglas.NaoDefinido;

        IUnitOptions options = null;
        try
        {
            // Timing starts before the unit is created, so the logged duration includes
            // connecting.
            var timeStart = DateTime.Now;
            options = UnitUtils.Create(Logger, DbSettings);

            var pedidoService = Factory.CriarPedidoService(options);
            var pedidoItemService = Factory.CriarItemPedidoService(options);
            var comumPedidoService = Factory.CriarComumPedidoService(options);

            IExecutionResponse executionResponse;

            // Edit validation runs before any transaction is opened, so a rejected edit never
            // starts one.
            if (param.ValidarEdicao)
            {
                var paramValidaEdicao = new ValidarEdicaoPedidoParam(false);

                executionResponse = pedidoService.ValidarEdicao(codPedido, paramValidaEdicao);
                executionResponse.ThrowWhenFalse();
            }

            // Without IniciarTransacao, the finally block has nothing to commit or roll back.
            if (param.IniciarTransacao)
            {
                strTransaction = options.Unit.StartTransaction();
            }

            if (param.CalculoItens.Calcular)
            {

                // TotalNulo uses the dedicated null-total recalculation. Tempo with an
                // InseridosPartirDe date recalculates from that moment. Every other case,
                // including Tempo without a date, recalculates all items. tipoUtilizado records
                // which branch ran, for the timing log.
                if (param.CalculoItens.TipoCalculo == TiposCalculoItem.TotalNulo)
                {
                    tipoUtilizado = "TotalNulo";
                    executionResponse = pedidoItemService.RecalcularItensTotalNulo(codPedido);
                }
                else if (param.CalculoItens.TipoCalculo == TiposCalculoItem.Tempo && param.CalculoItens.InseridosPartirDe != null)
                {
                    tipoUtilizado = "Tempo";
                    executionResponse = pedidoItemService.RecalcularItens(codPedido, param.CalculoItens.InseridosPartirDe.Value);
                }
                else
                {
                    tipoUtilizado = "Todos";
                    executionResponse = pedidoItemService.RecalcularItens(codPedido);
                }

                executionResponse.ThrowWhenFalse();
            }

            // The totals response is stored without throwing. A failed update still lets the
            // notification run, but it causes a rollback.
            result = pedidoService.AtualizarValores(codPedido);

            // A failed notification throws and replaces the result, which also rolls back the
            // recalculation when a transaction is open.
            if (param.InserirMensagemNotificacao)
            {
                var paramMensagemNotificacao = param.CriarMensagemNotificacao(AlteracoesPedido.AlteracaoPedido);
                executionResponse = comumPedidoService.CriarMensagemNotificacao(codPedido, paramMensagemNotificacao);
                executionResponse.ThrowWhenFalse();
            }

            if (param.RegistrarLogsInfo)
            {
                var timeDef = DateTime.Now - timeStart;
                // tipoUtilizado keeps Siglas.NaoDefinido when no item recalculation was requested.
                Logger?.WriteInfo($"Tempo de processamento do pedido {codPedido}: {timeDef.TotalSeconds.ToInt32()} segundos ({tipoUtilizado})");
            }
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            result = ex.Response;
        }
        catch (RuleValidationException ex)
        {
            Logger?.WriteException(ex);
            result = new ExecutionResponse(ex);
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            result = new ExecutionResponse(ex);
        }
        finally
        {
            if (strTransaction != null)
            {
                if (result != null && result.Success)
                {
                    options.Unit.CommitTransaction(strTransaction);
                }
                else
                {
                    options.Unit.RollbackTransaction(strTransaction);
                }
            }

            options?.Disconnect();
        }
        return result;
    }

    /// <summary>
    /// Posts a change notification on its own unit, with no transaction. Any exception becomes a
    /// failed bool response.
    /// </summary>
    public IExecutionResponse NotificarAlteracao(int codPedido, MensagemNotificacaoParam param)
    {
        IExecutionResponse result;
        IUnitOptions options = null;

        try
        {
            options = UnitUtils.Create(Logger, DbSettings);
            var comumPedidoService = Factory.CriarComumPedidoService(options);

            result = comumPedidoService.CriarMensagemNotificacao(codPedido, param);
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            result = new SingleResponse<bool>(ex);
        }
        finally
        {
            options?.Disconnect();
        }

        return result;
    }
}
