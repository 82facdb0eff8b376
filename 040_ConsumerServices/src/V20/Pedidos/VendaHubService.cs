/*
 * Handles order operations for the hub: creating, saving, deleting and validating orders by
 * combining order, delivery, item, payment, loyalty, fiscal and campaign services built by the
 * factory. Each public method opens its own unit with UnitUtils.Create and passes that same
 * options object to every service it builds, so they all share one connection and, where one is
 * started, one transaction. Writing methods start a transaction on the unit and commit or roll it
 * back in a finally block depending on success. Service failures arrive as ResponseException or
 * other exceptions, which are logged and turned into failed responses rather than propagated, and
 * the unit is disconnected in finally.
 */
namespace Consumer.Services.V20.Pedidos
{
  using System;
  using System.Collections.Generic;
  using Abstractions.Data.V2;
  using CommonObjects.Logging;
  using CommonObjects.Responses;
  using Consumer.Core;
  using Consumer.Services.Extensoes;
  using Consumer.Services.V20.Pedidos.Extensoes;
  using Consumer.ServiceAbstractions.Services;
  using Consumer.ServiceAbstractions.Services.All;
  using Consumer.ServiceAbstractions.Services.Financas;
  using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
  using Consumer.ServiceAbstractions.Services.Fiscal;
  using Consumer.ServiceAbstractions.Services.Pedidos;
  using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
  using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
  using Consumer.ServiceAbstractions.Services.Promocoes;
  using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
  using Consumer.Utils.Extensions.Logging;
  using Consumer.Utils.Extensions.Responses;
  using Newtonsoft.Json;
  using CALVONO.Common;
  using static Consumer.Services.Extensoes.ValidacaoExtensions;

  public partial class VendaHubService : HubService, IVendaHubService
  {
    /// <summary>
    /// Creates an order and returns its code. The transaction covers only password generation,
    /// order creation and delivery setup, and the inner finally closes it before any notification
    /// is written.
    /// </summary>
    public SingleResponse<int> Criar(NovoPedidoParam param)
    {
      SingleResponse<int> resposta = null;
      int? codPedido = null;
      string txId = null;
      bool commitTx = false;
      IUnitOptions options = null;

      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);

        var pedidoService = this.Factory.CriarPedidoService(options);
        var deliveryService = this.Factory.CriarDeliveryService(options);
        var comumPedidoService = this.Factory.CriarComumPedidoService(options);

        // The service fee is looked up before the transaction starts, and it replaces the caller's
        // percentage only when BuscarTaxaServico is set.
        if (param.BuscarTaxaServico)
        {
          param.PercentualTaxaServico = this.RetornarTaxaServicoInternal(param.Tipo, param.PercentualTaxaServico);
        }

        // Whether a password must be generated is decided outside the transaction, from the order
        // type and the password the caller sent.
        var verificarSenha = this.VerificarCriacaoSenhaInternal(options, param.Tipo, param.Senha);

        try
        {
          // If starting the transaction throws, txId stays null and the inner finally has nothing
          // to commit or roll back.
          txId = options.Unit.StartTransaction();

          // The generated password overwrites param.Senha, so the Criar call below receives it as
          // part of the order parameters.
          if (verificarSenha)
          {
            var gerarSenha = pedidoService.GerarSenha();
            gerarSenha.ThrowWhenFalse();
            param.Senha = gerarSenha.Model;
          }

          resposta = pedidoService.Criar(param);
          resposta.ThrowWhenFalse();
          codPedido = resposta.Model;

          // Delivery orders first get their delivery record and then their delivery fee, both
          // keyed by the new order code; either failure rolls back the order too.
          if (param.Tipo == PedidosTipo.Delivery)
          {
            deliveryService.Criar(codPedido.Value).ThrowWhenFalse();
            deliveryService.AtribuirValorTaxaEntrega(codPedido.Value).ThrowWhenFalse();
          }

          // This line is reached only when every step above succeeded. Any exception skips it, so
          // the inner finally rolls back instead of committing.
          commitTx = true;
        }
        finally
        {
          if (txId != null)
          {
            if (commitTx)
            {
              options.Unit.CommitTransaction(txId);
            }
            else
            {
              options.Unit.RollbackTransaction(txId);
            }

            txId = null;
          }
        }

        // By this point the order is already committed. A failure in either message call makes the
        // method return an error response even though the order exists.
        if (param.InserirMensagemNotificacao && codPedido.HasValue)
        {
          var mensagemParam = param.CriarMensagemNotificacao(AlteracoesPedido.Incluido);
          mensagemParam.Tipo = param.Tipo;
          comumPedidoService.CriarMensagemNotificacao(codPedido.Value, mensagemParam).ThrowWhenFalse();
        }

        // codPedido.Value is set here, because a failed creation throws before this line is
        // reached.
        comumPedidoService.CriarMensagemNovoPedidoCrm(codPedido.Value).ThrowWhenFalse();
      }
      catch (ResponseException ex)
      {
        // A failure raised by ThrowWhenFalse arrives here carrying the failed response. That
        // response is logged as a response rather than as an exception, then retyped to
        // SingleResponse<int>.
        this.Logger?.WriteResponse(ex.Response);
        resposta = ex.Response.ToSingleResponse<int>();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        resposta = new SingleResponse<int>(ex);
      }
      finally
      {
        // Because this runs in the outer finally, the unit is closed on every path. The null check
        // covers the case where UnitUtils.Create itself threw.
        options?.Disconnect();
      }

      return resposta;
    }

    /// <summary>
    /// Builds a mobile order model through a single order-service call, in a unit with no
    /// transaction, and returns that service's response unchanged.
    /// </summary>
    public SingleResponse<PedidoMobileModel> CriarMobileMemoria(NovoPedidoParam param)
    {
      SingleResponse<PedidoMobileModel> response = null;
      IUnitOptions options = null;
      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);
        var pedidoService = this.Factory.CriarPedidoService(options);
        response = pedidoService.CriarMobile(param);
      }
      catch (ResponseException ex)
      {
        this.Logger?.WriteException(ex);
        response = ex.Response.ToSingleResponse<PedidoMobileModel>();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        response = new SingleResponse<PedidoMobileModel>(ex);
      }
      finally
      {
        options?.Disconnect();
      }

      return response;
    }

    /// <summary>
    /// Saves an order and, if requested, recomputes its totals in one transaction. The finally
    /// commits only when the final response reports Success.
    /// </summary>
    public SingleResponse<int> Salvar(SalvarPedidoParam param)
    {
      SingleResponse<int> response = null;
      string txId = null;
      IUnitOptions options = null;
      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);
        var pedidoService = this.Factory.CriarPedidoService(options);

        // The edit check runs only for existing orders, where Codigo is not 0, and before the
        // transaction starts. A failed check throws, so the method returns without touching data.
        if (param.ValidarEdicao && param.Pedido.Codigo != 0)
        {
          var paramValidacao = new ValidarEdicaoPedidoParam(true);
          pedidoService.ValidarEdicao(param.Pedido.Codigo, paramValidacao).ThrowWhenFalse();
        }

        txId = options.Unit.StartTransaction();

        response = pedidoService.Salvar(param.Pedido);
        response.ThrowWhenFalse();

        // If the save succeeds but recalculating values fails, the thrown failure replaces
        // response. For example, Salvar returns code 42 and AtualizarValores(42) then fails:
        // response becomes an error and the finally rolls back the save as well.
        if (param.AtualizarValores)
        {
          pedidoService.AtualizarValores(response.Model).ThrowWhenFalse();
        }
      }
      catch (ResponseException re)
      {
        this.Logger?.WriteException(re);
        response = re.Response.ToSingleResponse<int>();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        response = new SingleResponse<int>(ex);
      }
      finally
      {
        if (txId != null)
        {
          if (response?.Success == true)
          {
            options.Unit.CommitTransaction(txId);
          }
          else
          {
            options.Unit.RollbackTransaction(txId);
          }
        }

        options?.Disconnect();
      }

      return response;
    }

    /// <summary>
    /// Cancels an order. It first checks editability and delivery status and recalculates totals.
    /// Then, inside one transaction, it removes payments, items and the order, reverses loyalty
    /// redemptions, handles the cancellation queue and optionally writes a notification.
    /// </summary>
    public IExecutionResponse Excluir(int codPedido, ExclusaoPedidoParam param)
    {
      IExecutionResponse response = null;
      string txId = null;
      IUnitOptions options = null;

      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);
        var pedidoService = this.Factory.CriarPedidoService(options);
        var itemPedidoService = this.Factory.CriarItemPedidoService(options);
        var pagamentoService = this.Factory.CriarPagamentoService(options);
        var fidelidadeService = this.Factory.CriarFidelidadeService(options);
        var comumPedidoService = this.Factory.CriarComumPedidoService(options);
        var validacaoService = this.Factory.CriarValidacaoService(options);

        var validarEdicao = new ValidarEdicaoPedidoParam();
        pedidoService.ValidarEdicao(codPedido, validarEdicao).ThrowWhenFalse();

        pedidoService.VerificarStatusDelivery(codPedido).ThrowWhenFalse();

        // Item recalculation and AtualizarValores run before the transaction starts, so their
        // changes stay even if the deletion later rolls back.
        itemPedidoService.RecalcularItensTotalNulo(codPedido).ThrowWhenFalse();

        pedidoService.AtualizarValores(codPedido).ThrowWhenFalse();

        txId = options.Unit.StartTransaction();

        var excluirPagamentoParam = new ExclusaoPagamentoParam()
        {
          CodigoUsuario = param.CodigoUsuario,
          ObsMovimentacaoCaixa = param.Motivo
        };
        // Payments are removed first, with the cancellation reason used as the cash movement note;
        // items come next, then the order itself.
        pagamentoService.ExcluirPedido(codPedido, excluirPagamentoParam).ThrowWhenFalse();

        itemPedidoService.ExcluirPedido(codPedido, param).ThrowWhenFalse();

        // The deletion result does not go through ThrowWhenFalse. It becomes the response, the
        // remaining steps still run, and its Success decides commit or rollback in finally.
        response = pedidoService.Excluir(codPedido, param);


        var paramEstorno = new EstornoExtratoParam()
        {
          CodigoUsuario = param.CodigoUsuario,
          Motivo = param.Motivo,
          PermiteEstornoDebito = true
        };
        fidelidadeService.EstornarResgatePedidoCancelado(codPedido, paramEstorno).ThrowWhenFalse();

        // A failure in the loyalty reversal, the cancellation queue or the notification throws and
        // replaces response with an error, which rolls back the whole deletion.
        comumPedidoService.GerenciarFilaCancelamentoPedido(codPedido, param.Motivo).ThrowWhenFalse();

        if (param.InserirMensagemNotificacao)
        {
          var mensagemParam = param.CriarMensagemNotificacao(AlteracoesPedido.Cancelado);
          comumPedidoService.CriarMensagemNotificacao(codPedido, mensagemParam).ThrowWhenFalse();
        }
      }
      catch (ResponseException ex)
      {
        this.Logger?.WriteException(ex);
        response = ex.Response.ToSingleResponse<PedidoDto>();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        response = new SingleResponse<PedidoDto>(ex);
      }
      finally
      {
        if (txId != null)
        {
          if (response != null && response.Success)
          {
            options.Unit.CommitTransaction(txId);
          }
          else
          {
            options.Unit.RollbackTransaction(txId);
          }
        }

        options?.Disconnect();
      }
      return response;
    }

    /// <summary>
    /// Runs the order's edit check and, for delivery orders when ValidarDelivery is set, the
    /// delivery edit check. It collects all their error messages instead of stopping at the first
    /// one; only a failure to read the order type throws.
    /// </summary>
    private IExecutionResponse ValidarEdicaoInternal(IUnitOptions options, int codPedido, ValidacaoEdicaoParam param)
    {
      var respostas = new List<string>();
      var pedidoService = this.Factory.CriarPedidoService(options);
      var deliveryService = this.Factory.CriarDeliveryService(options);

      var tpoPedido = pedidoService.SelecionarTipo(codPedido);
      tpoPedido.ThrowWhenFalse();
      var tipo = tpoPedido.Model;

      var paramVPedido = new ValidarEdicaoPedidoParam(param.ValidarPedidoEmFechamento);
      var respPedido = pedidoService.ValidarEdicao(codPedido, paramVPedido);
      if (!respPedido.Success)
      {
        respostas.AddRange(respPedido.ErrorMessages);
      }

      if (param.ValidarDelivery && tipo == PedidosTipo.Delivery)
      {
        var respDelivery = deliveryService.ValidarEdicao(codPedido);
        if (!respDelivery.Success)
        {
          respostas.AddRange(respDelivery.ErrorMessages);
        }
      }

      return respostas.CriarResponse();
    }

    /// <summary>
    /// Collects finalization problems from several checks: the order; the delivery, for delivery
    /// orders when requested; the items, when requested; origin, processing and printing checks for
    /// PDVBalcao; and the fiscal payment check. Failed validations add messages to the list, but
    /// the origin, pending-processing, pending-printing and fiscal queries throw when the query
    /// itself fails, which aborts the whole validation.
    /// </summary>
    private IExecutionResponse ValidarFinalizacaoInternal(IUnitOptions options, int codPedido, ValidacaoFinalizacaoParam param)
    {
      var respostas = new List<string>();
      var pedidoService = this.Factory.CriarPedidoService(options);
      var deliveryService = this.Factory.CriarDeliveryService(options);
      var itemPedidoService = this.Factory.CriarItemPedidoService(options);
      var nfComumService = this.Factory.CriarNFComumService(options);

      var tpoPedido = pedidoService.SelecionarTipo(codPedido);
      tpoPedido.ThrowWhenFalse();
      var tipo = tpoPedido.Model;

      var respPedido = pedidoService.ValidarFinalizacao(codPedido);
      if (!respPedido.Success)
      {
        respostas.AddRange(respPedido.ErrorMessages);
      }

      if (param.ValidarDelivery && tipo == PedidosTipo.Delivery)
      {
        var respDelivery = deliveryService.ValidarFinalizacao(codPedido);
        if (!respDelivery.Success)
        {
          respostas.AddRange(respDelivery.ErrorMessages);
        }
      }

      if (param.ValidarItens)
      {
        var respItens = itemPedidoService.ValidarItens(codPedido);
        if (!respItens.Success)
        {
          respostas.AddRange(respItens.ErrorMessages);
        }
      }

      // Closing origin, pending mobile processing and pending printing are checked only for
      // closings from the Comanda Mobile.
      if (param.Origem == OrigemOperacao.PDVBalcao)
      {
        // A Model of false means the closing origin does not match param.Origem, and the service's
        // own Message is added as the explanation.
        var verificarOrigemFechamento = pedidoService.VerificarOrigemFechamento(codPedido, param.Origem);
        verificarOrigemFechamento.ThrowWhenFalse();
        if (!verificarOrigemFechamento.Model)
        {
          respostas.Add(verificarOrigemFechamento.Message);
        }

        var verificarProcessamentoPendente = pedidoService.VerificarProcessamentoPendente(codPedido);
        verificarProcessamentoPendente.ThrowWhenFalse();
        if (verificarProcessamentoPendente.Model == true)
        {
          respostas.Add("Pedido não processado pelo Consumer. Verificar status do processamento Mobile no servidor (Consumer Agent).");
        }

        var verificarImpressaoPendente = itemPedidoService.VerificarImpressaoPendente(codPedido);
        verificarImpressaoPendente.ThrowWhenFalse();
        if (verificarImpressaoPendente.Model)
        {
          respostas.Add("Pedido possui impressão pendente.");
        }
      }

      // This check depends on the global fiscal configuration read through ConfiguracaoFlyweight
      // rather than on param. The same order can therefore pass or fail depending on whether
      // fiscal emission is active.
      if (ConfiguracaoFlyweight.GetFiscalConfig().Ativo)
      {
        var verificarEmissaoPagamentoValida = nfComumService.ValidarPagamentoEmissao(codPedido);
        verificarEmissaoPagamentoValida.ThrowWhenFalse();
        if (verificarEmissaoPagamentoValida.Model == false)
        {
          respostas.Add(verificarEmissaoPagamentoValida.Message);
        }
      }

      return respostas.CriarResponse();
    }

    /// <summary>
    /// Checks whether an order can be reopened. Unlike the edit and finalization checks, a true
    /// Model from the invoice and cashback queries marks a blocker, and the service's message is
    /// added for it.
    /// </summary>
    private IExecutionResponse ValidarReaberturaInternal(IUnitOptions options, int codPedido)
    {
      var respostas = new List<string>();
      var pedidoService = this.Factory.CriarPedidoService(options);
      var nfComumService = this.Factory.CriarNFComumService(options);
      var campanhaService = this.Factory.CriarCampanhaService(options);

      var respPedido = pedidoService.ValidarReabertura(codPedido);
      if (!respPedido.Success)
      {
        respostas.AddRange(respPedido.ErrorMessages);
      }

      // A true result means a valid invoice was already issued for the order, which is reported as
      // a reason not to reopen it.
      var verificarEmissaoNotaValida = nfComumService.VerificarEmissaoNotaValida(codPedido);
      verificarEmissaoNotaValida.ThrowWhenFalse();
      if (verificarEmissaoNotaValida.Model)
      {
        respostas.Add(verificarEmissaoNotaValida.Message);
      }

      var verificarCashbackCampanha = campanhaService.VerificarCashbackCampanha(codPedido);
      verificarCashbackCampanha.ThrowWhenFalse();
      if (verificarCashbackCampanha.Model)
      {
        respostas.Add(verificarCashbackCampanha.Message);
      }

      // The summary text names the order. For codPedido 15 it reads "O pedido 15 possui
      // validações." and is handed to CriarResponse together with the collected messages.
      return respostas.CriarResponse($"O pedido {codPedido} possui validações.");
    }

    /// <summary>
    /// Public entry point for the edit checks. It opens a unit without a transaction, delegates to
    /// ValidarEdicaoInternal and converts any thrown failure into a failed response.
    /// </summary>
    public IExecutionResponse ValidarEdicao(int codPedido, ValidacaoEdicaoParam param)
    {
      IExecutionResponse response = null;
      IUnitOptions options = null;

      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);
        response = this.ValidarEdicaoInternal(options, codPedido, param);
      }
      catch (ResponseException ex)
      {
        this.Logger?.WriteException(ex);
        response = ex.Response.ToExecutionResponse();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        response = new SingleResponse<PedidoDto>(ex);
      }
      finally
      {
        options?.Disconnect();
      }

      return response;
    }

    /// <summary>
    /// Public entry point for the finalization checks. It follows the same pattern as
    /// ValidarEdicao: a unit without a transaction, delegation to ValidarFinalizacaoInternal, and
    /// conversion of thrown failures into responses.
    /// </summary>
    public IExecutionResponse ValidarFinalizacao(int codPedido, ValidacaoFinalizacaoParam param)
    {
      IExecutionResponse response = null;
      IUnitOptions options = null;

      try
      {
        options = UnitUtils.Create(this.Logger, this.DbSettings);
        response = this.ValidarFinalizacaoInternal(options, codPedido, param);
      }
      catch (ResponseException ex)
      {
        this.Logger?.WriteException(ex);
        response = ex.Response.ToExecutionResponse();
      }
      catch (Exception ex)
      {
        this.Logger?.WriteException(ex);
        response = new SingleResponse<PedidoDto>(ex);
      }
      finally
      {
        options?.Disconnect();
      }

      return response;
    }
  }
}
