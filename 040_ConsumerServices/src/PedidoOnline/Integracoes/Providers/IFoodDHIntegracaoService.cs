/*
 * Connects online ordering to iFood through the delivery hub held in BlocoDH. It checks that an
 * access token is configured, pulls order events and turns order JSON into a display table. It
 * also records incoming payments against local payment forms and forwards store, merchant,
 * cancellation, delivery, tracking and review requests to the hub. InicializarServico is the gate:
 * it loads the iFood configuration and sets a static Ready flag that every instance shares. Most
 * hub calls turn exceptions into a failed response with a user-facing message, often also
 * appending a line to DeliveryHub.txt through Settings, while the payment methods use the global
 * open-cash-register code to choose between a real payment and a forecast one.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Models;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using Consumer.Resources.Services;
using CALVONO.Common.Ifood;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Domain.Models.Reviews;

namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    /// <summary>
    /// Works on EventoModel as its unit of integration: the queue check returns hub events, and the
    /// other members serve the screens that act on those events.
    /// </summary>
    public class IFoodDHIntegracaoService : ServiceContext, IIntegracaoService<EventoModel>
    {
        /// <summary>
        /// Supplies the subscription data and the log callbacks. Every log call uses ?.Invoke, so a
        /// null delegate skips logging, but Settings itself must be assigned before the methods
        /// run.
        /// </summary>
        public PedidoOnlineSettings Settings { get; set; }
        /// <summary>
        /// Entry point to the hub. DeliveryHubData reads the stored configuration and DeliveryHub
        /// makes the remote calls, so it must be assigned before any method here is used.
        /// </summary>
        public BlocoDH BlocoDH { get; set; }
        /// <summary>
        /// Holds the last configuration read for the iFood provider. It is replaced on every call
        /// to CarregarConfiguracaoInternal and may be null if the read returned nothing.
        /// </summary>
        public AppSettingsModel DeliveryHubConfigModel { get; private set; }

        /// <summary>
        /// Static, so one InicializarServico outcome is seen by every instance in the process. It
        /// stays false until initialization succeeds and is left unchanged when initialization
        /// throws.
        /// </summary>
        static bool ready;
        public bool Ready
        {
            get { return ready; }
        }

        public string ProviderName
        {
            get { return "iFood"; }
        }

        /// <summary>
        /// Adds nothing to the base initialization; the iFood configuration is loaded later by
        /// InicializarServico or VerificarConfiguracaoAsync.
        /// </summary>
        public override void Inicializar()
        {
            base.Inicializar();
        }

        /// <summary>
        /// Loads the iFood entry of the hub configuration, keyed by the integer value of
        /// OrderOriginProvider.iFood, and reports whether it carries a non-empty access token. A
        /// null model, a null IfoodConfig or an empty token all give false, and the loaded model is
        /// kept in DeliveryHubConfigModel either way.
        /// </summary>
        private bool CarregarConfiguracaoInternal()
        {
            var valid = false;
            
            DeliveryHubConfigModel = this.BlocoDH.DeliveryHubData.Ler((int)OrderOriginProvider.iFood);

            if (!string.IsNullOrEmpty(DeliveryHubConfigModel?.IfoodConfig?.AccessToken))
                valid = true;

            return valid;
        }

        /// <summary>
        /// Runs the same token check as initialization but does not touch Ready. An exception from
        /// the configuration read is logged and returned inside the response instead of being
        /// thrown.
        /// </summary>
        public async Task<SingleResponse<bool>> VerificarConfiguracaoAsync()
        {
            SingleResponse<bool> response;
            try
            {
                response = new SingleResponse<bool>(this.CarregarConfiguracaoInternal());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            // Task.FromResult keeps the async signature while all the work has already run
            // synchronously on the calling thread.
            return await Task.FromResult(response);
        }

        public SingleResponse<bool> InicializarServico()
        {
            SingleResponse<bool> response;
            try
            {
                // Only a subscription-type version with a loaded Assinatura counts as allowed. Any
                // other version type, or a null Assinatura, makes this false.
                var assinaturaPermitida = Settings.VersaoConsumer.TipoVersao == Consumer.Common.Versoes.TipoVersaoEnum.Assinatura
                    && Settings.Assinatura != null;
                
                var prepareResult = CarregarConfiguracaoInternal();
                // A configured token without an allowed subscription is rejected with an
                // explanatory message. Without a token the result is simply false with no message,
                // and with both the result is true.
                if (prepareResult && !assinaturaPermitida)
                {
                    response = new SingleResponse<bool>(false, "Somente assinatura premium pode ter iFood configurado. Utilize o Gestor de Pedidos do iFood e entre em contato com o nosso suporte.");
                }
                else
                {
                    response = new SingleResponse<bool>(prepareResult);
                }
                // Ready follows the response model, so a rejected subscription also leaves the
                // service not ready.
                ready = response.Model;
            }
            catch (Exception ex)
            {
                // The detailed error goes only to the log file; the caller gets a generic restart
                // message, and Ready keeps its previous value.
                Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineService.VerificaInicializarDeliveryHub", ex.RetornaExcecaoDetalhadaComInner());
                response = new SingleResponse<bool>(new Exception("Não foi possível inicializar o DeliveryHub, reinicie o Consumer."));
            }
            return response;
        }

        /// <summary>
        /// Fetches pending iFood events from the hub and keeps those whose type is received,
        /// received by server, confirmed or canceled. Events the hub flags as not processed are
        /// written to FilaPedidosDeliveryHub.txt and turn Success to false. If their type matches,
        /// they still stay in the returned list, so the caller receives them anyway.
        /// </summary>
        public async Task<ListResponse<EventoModel>> ChecarEProcessarFilaPedidosAsync()
        {
            var pedidosAdicionados = new List<EventoModel>();
            try
            {
                var qtdEventos = 0;
                var qtdIntegrados = 0;
                var sucesso = true;
                // A null result means there is nothing to do: the response is successful, with an
                // empty list and all counts at zero.
                var pedidosEvento = await this.BlocoDH.DeliveryHub.ReceberEventos((int)OrderOriginProvider.iFood);
                if (pedidosEvento != null)
                {
                    qtdEventos = pedidosEvento.Count();
                    // Both counters take the total event count, and the message formats
                    // qtdEventos, the number of kept events and qtdIntegrados in that order. For
                    // example, 5 events of which 3 have a wanted type give the counts 5, 3 and 5.
                    qtdIntegrados = pedidosEvento.Count();
                    List<StatusOrderIntegration> statusDesejados = new() { StatusOrderIntegration.Received, StatusOrderIntegration.OrderCanceled, StatusOrderIntegration.ReceivedByServer, StatusOrderIntegration.Confirmed, };
                    pedidosAdicionados = pedidosEvento.Where(p => statusDesejados.Contains(p.Type)).ToList();

                    // Each unprocessed event adds one log line with its external order id and the
                    // hub message. The same 40000 limit argument is used for every capped log call
                    // in this class.
                    foreach (var eventosIntegrados in pedidosEvento.Where(p => !p.Processed).ToList())
                    {
                        sucesso = false;
                        Settings.SalvarAppendLogComLimite?.Invoke("FilaPedidosDeliveryHub.txt", "ERRO", "ExternalId: " + eventosIntegrados.ExternalOrderId + " - Message: " + eventosIntegrados.Message, 40000);
                    }
                }

                // Success reflects only the unprocessed-event check; the kept events are returned
                // in Model either way.
                return new ListResponse<EventoModel>(sucesso, string.Format(PedidoOnlineRes.EventosPedidosAdicionadosIntegrados, qtdEventos, pedidosAdicionados.Count, qtdIntegrados))
                {
                    Model = pedidosAdicionados,
                };
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ProtocolError && (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Forbidden || ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized))
            {
                // Reached only for an HTTP protocol error with status 403 or 401. Such a failure
                // means the stored iFood authorization was refused and the user must go through
                // the authorization again.
                var response = new ListResponse<EventoModel>(ex, "O acesso à API do iFood não foi autorizado. É necessário refazer o processo de autorização.");
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return response;
            }
            catch (HttpRequestException ex)
            {
                // Network-level failures get a plain failure message without the exception
                // attached; the detail is only in the log.
                var response = new ListResponse<EventoModel>(false, "Erro na requisição HTTP ao obter status das lojas. Verifique sua internet e tente novamente mais tarde.");
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return response;
            }
            catch (TimeoutException ex)
            {
                var response = new ListResponse<EventoModel>(false, "Tempo de espera foi excedido ao obter status das lojas. Verifique sua internet e tente novamente mais tarde.");
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return response;
            }
            catch (OperationCanceledException ex)
            {
                // TaskCanceledException derives from OperationCanceledException, so task
                // cancellations of that kind are handled here as well.
                var response = new ListResponse<EventoModel>(false, "Task foi cancelada ao obter status das lojas. Tente novamente mais tarde.");
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return response;
            }
            catch (Exception ex)
            {
                // Any other failure returns the exception inside the response so the caller can
                // show or inspect it.
                var response = new ListResponse<EventoModel>(ex);
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return response;
            }
        }
        /// <summary>
        /// Turns the raw iFood order JSON into a four-column table for display: one row per item,
        /// then subtotal, delivery fee and total rows. The name column holds formatting tags, with
        /// the item line in bold and the observation in gray. The quantity column is left null in
        /// every row, price holds the computed amount and tipo marks the row kind.
        /// </summary>
        public DataTable ObterItensPedidoDeliveryHub(string jsonIfood)
        {
            var tabelaItensPedidoDeliveryHub = new DataTable();
            try
            {
                // Deserialization uses Newtonsoft.Json into PedidoModel. If it throws, the catch
                // returns a table with no columns at all; a failure later in the loop returns the
                // rows built so far.
                var ifoodPedido = Newtonsoft.Json.JsonConvert.DeserializeObject<PedidoModel>(jsonIfood);

                tabelaItensPedidoDeliveryHub.Columns.Add("name", typeof(string));
                tabelaItensPedidoDeliveryHub.Columns.Add("quantity", typeof(int));
                tabelaItensPedidoDeliveryHub.Columns.Add("price", typeof(decimal));
                tabelaItensPedidoDeliveryHub.Columns.Add("tipo", typeof(string));

                foreach (var item in ifoodPedido.Items)
                {
                    var observacaoItem = "";
                    // A zero quantity prints as an empty string, so the line then starts with a
                    // space before the name.
                    var qtd = item.Quantity != 0.0M ? $"{item.Quantity}" : "";
                    observacaoItem = $@"<b>{qtd} {item.Name}</b>";
                    if (item.Observations != null)
                        observacaoItem += $"\r\n<color='Gray'>Obs.: {item.Observations}</color>";

                    // The item total adds the main item, each sub-item and each complement under a
                    // sub-item, each as quantity times unit price. For 2 x 10.00 with one sub-item
                    // of 1 x 3.00 and, under it, a complement of 2 x 0.50, the row price is 20.00
                    // + 3.00 + 1.00 = 24.00. Levels below complements are not read.
                    decimal totalItem = item.Quantity * item.UnitPrice;

                    if (item.SubItens != null)
                    {
                        foreach (var subItem in item.SubItens.ToList())
                        {
                            qtd = subItem.Quantity != 0.0M ? $"{subItem.Quantity}" : "";
                            observacaoItem += "\r\n" + $"{qtd} {subItem.Name}";
                            totalItem += subItem.Quantity * subItem.UnitPrice;

                            if (subItem.SubItens != null)
                            {
                                foreach (var complemento in subItem.SubItens.ToList())
                                {
                                    qtd = complemento.Quantity != 0.0M ? $"{complemento.Quantity}" : "";
                                    observacaoItem += "\r\n" + $"{qtd} {complemento.Name}";
                                    totalItem += complemento.Quantity * complemento.UnitPrice;
                                }
                            }
                        }
                    }

                    // Item rows are tagged P. The summary rows use T for subtotal and total and P
                    // for the delivery fee.
                    tabelaItensPedidoDeliveryHub.Rows.Add(observacaoItem, null, totalItem, "P");

                }

                // The summary amounts come straight from the order totals, not from the summed
                // item rows; the leading tabs indent their labels.
                tabelaItensPedidoDeliveryHub.Rows.Add("\t\t" + PedidoOnlineRes.ItensSubTotal, null, ifoodPedido.Total.SubTotal, "T");
                tabelaItensPedidoDeliveryHub.Rows.Add("\t\t" + PedidoOnlineRes.ItensTaxaEntrega, null, ifoodPedido.Total.DeliveryFee, "P");
                tabelaItensPedidoDeliveryHub.Rows.Add("\t\t" + PedidoOnlineRes.ItensTotal, null, ifoodPedido.Total.OrderAmount, "T");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller always gets a table, possibly
                // without columns or without some rows.
                Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterItensPedido", ex.RetornaExcecaoDetalhadaComInner());
            }
            return tabelaItensPedidoDeliveryHub;
        }

        /// <summary>
        /// Records one hub payment method against the local payment form whose code equals LocalId.
        /// It returns false when LocalId is null or not positive, or when a required brand match is
        /// missing. If the form has active term entries, one of them must match the card brand
        /// name, ignoring case; online forms fall back to an entry named Outros. A true result does
        /// not mean a payment was written: with no open cash register and forecasts disabled,
        /// nothing is saved.
        /// </summary>
        public bool AdicionarPagamentoFromDeliveryHub(int codigoPedido, int? codigoCaixa, Method itemPagamentoDeliveryHub, bool habilitaPagamentosPrevistos,
            CALVONO.Consumer.Data.Context.ConsumerContext db)
        {
            if (itemPagamentoDeliveryHub.LocalId != null && itemPagamentoDeliveryHub.LocalId > 0)
            {
                var response = db.FORMASPAGAMENTO.FirstOrDefault(x => x.CODIGO == itemPagamentoDeliveryHub.LocalId);
                // Entries with DATADELETE set are treated as deleted throughout. A missing Card is
                // matched through an empty brand string.
                var formaPagamentoConvenioPrazo = response.FORMAPAGAMENTOPRAZO.FirstOrDefault(p => !p.DATADELETE.HasValue && p.OPERADORACARTAO.NOME.ToLower() == PaymentUtils.GetPaymentBrandName(itemPagamentoDeliveryHub.Card?.Brand ?? "").ToLower());

                // A form with no active term entries skips brand matching entirely;
                // formaPagamentoConvenioPrazo then stays null, so no card operator is set on the
                // payment.
                if (response.FORMAPAGAMENTOPRAZO.Any(p => !p.DATADELETE.HasValue) && formaPagamentoConvenioPrazo == null)
                {
                    if (response.ONLINE == 1)
                    {
                        formaPagamentoConvenioPrazo = response.FORMAPAGAMENTOPRAZO.FirstOrDefault(p => !p.DATADELETE.HasValue && p.OPERADORACARTAO.NOME.ToLower() == "Outros".ToLower());
                    }
                    if (formaPagamentoConvenioPrazo == null)
                    {
                        return false;
                    }
                }

                // The global open-cash-register code, not the codigoCaixa argument, decides the
                // branch. With a register open, the payment is posted for real and codigoCaixa is
                // stored on it; otherwise it is recorded as a forecast, and only when
                // habilitaPagamentosPrevistos is true.
                if (clsParametros.CodigoCaixaAberto != null)
                {
                    var pagamentoInfoModel = new Consumer.ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoInfoModel();
                    pagamentoInfoModel.CodigoPedido = codigoPedido;
                    pagamentoInfoModel.CodigoCaixa = codigoCaixa;
                    pagamentoInfoModel.CodigoFormaPagamento = response.CODIGO;
                    pagamentoInfoModel.Valor = itemPagamentoDeliveryHub.Value;
                    // The form with LocalId 1 carries the cash data. Change is ChangeFor minus
                    // Value whenever ChangeFor is positive, so paying 38.50 with ChangeFor 50.00
                    // stores 11.50.
                    if (itemPagamentoDeliveryHub.LocalId == 1 && itemPagamentoDeliveryHub.Cash != null)
                    {
                        if (itemPagamentoDeliveryHub.Cash.ChangeFor > 0)
                            pagamentoInfoModel.ValorTroco = itemPagamentoDeliveryHub.Cash.ChangeFor - itemPagamentoDeliveryHub.Value;
                    }

                    pagamentoInfoModel.OperadoraCartao = formaPagamentoConvenioPrazo?.CODIGOOPERADORACARTAO;
                    // The note is Lanç. Aut. alone for LocalId 1. Otherwise it is prefixed by
                    // whether the hub marks the amount as prepaid, for example Pago Online - Lanç.
                    // Aut., or Levar Máquina - Lanç. Aut. when it is not.
                    pagamentoInfoModel.Observacao = (itemPagamentoDeliveryHub.LocalId == 1 ? "" : (itemPagamentoDeliveryHub.Prepaid ? "Pago Online - " : "Levar Máquina - ")) + "Lanç. Aut.";
                    pagamentoInfoModel.PrePago = itemPagamentoDeliveryHub.Prepaid;
                    pagamentoInfoModel.NumeroAutorizacao = itemPagamentoDeliveryHub.Transaction?.AuthorizationCode;
                    // When the transaction names an acquirer document, it is resolved to a local
                    // acquirer code. ThrowWhenFalse turns a failed lookup into an exception that
                    // leaves this method before any payment is written.
                    if (!string.IsNullOrEmpty(itemPagamentoDeliveryHub.Transaction?.AcquirerDocument))
                    {
                        var srvCredenciadora = new Services.Financeiro.CredenciadoraCartaoService(null, db);
                        var resultCredenciadora = srvCredenciadora.RetornaCredenciadora(itemPagamentoDeliveryHub.Transaction?.AcquirerDocument);
                        resultCredenciadora.ThrowWhenFalse();
                        pagamentoInfoModel.CodigoCredenciadoraCartao = resultCredenciadora?.Model;
                    }

                    // A new payment service is created for each call through SrvCreator.
                    SrvCreator.CriarPagamentoService().AdicionarPagamento(pagamentoInfoModel);
                }
                else if (habilitaPagamentosPrevistos)
                {
                    // The forecast branch mirrors the payment branch field for field. It uses the
                    // forecast model, carries no cash register code and posts through
                    // AdicionarPagamentoPrevisto.
                    var pagamentoPrevistoInfoModel = new Consumer.Services.Financeiro.PagamentoPrevistoInfoModel();
                    pagamentoPrevistoInfoModel.CodigoPedido = codigoPedido;
                    pagamentoPrevistoInfoModel.CodigoFormaPagamento = response.CODIGO;
                    pagamentoPrevistoInfoModel.Valor = itemPagamentoDeliveryHub.Value;
                    if (itemPagamentoDeliveryHub.LocalId == 1 && itemPagamentoDeliveryHub.Cash != null)
                    {
                        if (itemPagamentoDeliveryHub.Cash.ChangeFor > 0)
                            pagamentoPrevistoInfoModel.ValorTroco = itemPagamentoDeliveryHub.Cash.ChangeFor - itemPagamentoDeliveryHub.Value;
                    }

                    pagamentoPrevistoInfoModel.OperadoraCartao = formaPagamentoConvenioPrazo?.CODIGOOPERADORACARTAO;
                    pagamentoPrevistoInfoModel.Observacao = (itemPagamentoDeliveryHub.LocalId == 1 ? "" : (itemPagamentoDeliveryHub.Prepaid ? "Pago Online - " : "Levar Máquina - ")) + "Lanç. Aut.";
                    pagamentoPrevistoInfoModel.PrePago = itemPagamentoDeliveryHub.Prepaid;
                    pagamentoPrevistoInfoModel.NumeroAutorizacao = itemPagamentoDeliveryHub.Transaction?.AuthorizationCode;
                    if (!string.IsNullOrEmpty(itemPagamentoDeliveryHub.Transaction?.AcquirerDocument))
                    {
                        var srvCredenciadora = new Services.Financeiro.CredenciadoraCartaoService(null, db);
                        var resultCredenciadora = srvCredenciadora.RetornaCredenciadora(itemPagamentoDeliveryHub.Transaction?.AcquirerDocument);
                        resultCredenciadora.ThrowWhenFalse();
                        pagamentoPrevistoInfoModel.CodigoCredenciadoraCartao = resultCredenciadora?.Model;
                    }

                    SrvCreator.CriarPagamentoService().AdicionarPagamentoPrevisto(pagamentoPrevistoInfoModel);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the hub for the store status of the given app. If an exception is caught, the
        /// initial failed result is returned with its message filled in, and the exception is
        /// attached only in the authorization and generic cases. On success, the hub response
        /// replaces the initial result as it is.
        /// </summary>
        public async Task<ListResponse<LojaStatusModel>> ObterStatusLoja(OrderOriginProvider app)
        {
            var result = new ListResponse<LojaStatusModel>() { Success = false };
            try
            {
                result = await this.BlocoDH.DeliveryHub.ObterStatusLojaAsync(app);
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ProtocolError && (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Forbidden || ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized))
            {
                result.ErrorMessage = "O acesso à API do iFood não foi autorizado. É necessário refazer o processo de autorização.";
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (HttpRequestException ex)
            {
                result.ErrorMessage = "Erro na requisição HTTP ao obter status das lojas. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (TimeoutException ex)
            {
                result.ErrorMessage = "Tempo de espera foi excedido ao obter status das lojas. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (OperationCanceledException ex)
            {
                result.ErrorMessage = "Task foi cancelada ao obter status das lojas. Tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLoja", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            return result;
        }

        /// <summary>
        /// Requests the authorization link for the given app. A null or empty link counts as a
        /// failure, and its message names the app by its enum name.
        /// </summary>
        public async Task<SingleResponse<string>> SolicitarLinkIntegracao(OrderOriginProvider app)
        {
            var result = new SingleResponse<string>() { Success = false };
            try
            {
                var response = await this.BlocoDH.DeliveryHub.SolicitarLinkIntegracao(app);
                if (!string.IsNullOrEmpty(response))
                {
                    result.Model = response;
                    result.Success = true;
                }
                else
                {
                    result.ErrorMessage = $"Não foi retornado o link de integração com o {app.ToString()}. Verifique sua internet e tente novamente mais tarde.";
                }
            }
            catch (HttpRequestException ex)
            {
                result.ErrorMessage = "Erro na requisição HTTP ao solicitar link de integração. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.SolicitarLinkIntegracao", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (TimeoutException ex)
            {
                result.ErrorMessage = "Tempo de espera foi excedido ao solicitar link de integração. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.SolicitarLinkIntegracao", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (OperationCanceledException ex)
            {
                result.ErrorMessage = "Task foi cancelada ao solicitar link de integração. Tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.SolicitarLinkIntegracao", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.SolicitarLinkIntegracao", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            return result;
        }

        /// <summary>
        /// Sends the authorization code to the hub. A false answer means the code was not accepted
        /// and yields a failure message that names iFood regardless of providerId; only a true
        /// answer is logged, as a success.
        /// </summary>
        public async Task<ExecutionResponse> AutorizarTokenAcesso(short providerId, string authorizationCode)
        {
            var result = new ExecutionResponse() { Success = false };
            try
            {
                var response = await this.BlocoDH.DeliveryHub.AutorizarTokenAcesso(providerId, authorizationCode);
                if (response)
                {
                    result.Success = true;
                    Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", "Token iFood autorizado com sucesso.", 40000);
                }
                else
                {
                    result.ErrorMessage = $"Não foi possível autorizar a integração com o {OrderOriginProvider.iFood.ToString()}. Verifique se o código de autorização está correto e tente novamente.";
                }
            }
            catch (HttpRequestException ex)
            {
                result.ErrorMessage = "Erro na requisição HTTP ao autorizar o token de acesso. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (TimeoutException ex)
            {
                result.ErrorMessage = "Tempo de espera foi excedido ao autorizar o token de acesso. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (OperationCanceledException ex)
            {
                result.ErrorMessage = "Task foi cancelada ao autorizar o token de acesso. Tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            return result;
        }

        /// <summary>
        /// Lists the stores visible to the integration. Only a null list counts as a failure, so an
        /// empty list is a successful result.
        /// </summary>
        public async Task<ListResponse<LojaModel>> ObterLojas(OrderOriginProvider app)
        {
            var result = new ListResponse<LojaModel>() { Success = false };
            try
            {
                var response = await this.BlocoDH.DeliveryHub.ObterLojas(app);
                if (response != null)
                {
                    result.Model = response;
                    result.Success = true;
                }
                else
                {
                    result.ErrorMessage = "Não foi possível obter as lojas. Verifique sua internet e tente novamente mais tarde.";
                }
            }
            catch (HttpRequestException ex)
            {
                result.ErrorMessage = "Erro na requisição HTTP ao obter as lojas. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (TimeoutException ex)
            {
                result.ErrorMessage = "Tempo de espera foi excedido ao obter as lojas. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (OperationCanceledException ex)
            {
                result.ErrorMessage = "Task foi cancelada ao obter as lojas. Tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            return result;
        }

        /// <summary>
        /// Sends the selected merchant ids to the hub as one comma-separated string: ids A and B
        /// become A,B, and an empty list sends an empty string. A null list makes String.Join
        /// throw, and the catch turns that into a failed result.
        /// </summary>
        public IExecutionResponse SalvarMerchants(List<string> MerchantsIds)
        {
            IExecutionResponse result = new ExecutionResponse() { Success = false };
            try
            {
                BlocoDH.DeliveryHub.SalvarMerchants(String.Join(",", MerchantsIds));
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                // Only the innermost exception message is logged here, not the full detailed
                // exception text.
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ResolverPedido", result.ErrorMessage?.RemoverQuebraLinha(" "), 40000);
            }
            return result;
        }

        /// <summary>
        /// Records an iFood payment against a local payment form found by its description, and
        /// returns nothing. Forms that cannot be resolved are appended to formasNaoEncontradas so
        /// the caller can report them. A payment with no mapped description is skipped without
        /// being added to that list.
        /// </summary>
        public void AdicionarPagamentoFromIfood(int codigoPedido, int? codigoCaixa, global::Payment payment, List<PaymentTo> formasNaoEncontradas,
            bool habilitaPagamentosPrevistos, CALVONO.Consumer.Data.Context.ConsumerContext db)
        {
            // PaymentHelper.GetPara maps the iFood payment to a local form description and a card
            // brand. A null mapping or an empty description ends the method here.
            PaymentTo formaPagtoTo = PaymentHelper.GetPara(payment);
            if (formaPagtoTo == null || string.IsNullOrEmpty(formaPagtoTo.FormaPagamento))
            {
                return;
            }

            // The description match ignores case and deleted forms; if several forms match, the
            // lowest CODIGO wins.
            FORMASPAGAMENTO formaPagamento = db.FORMASPAGAMENTO
                .Where(f => f.DESCRICAO.ToLower() == formaPagtoTo.FormaPagamento.ToLower() && f.DATADELETE == null)
                .OrderBy(r => r.CODIGO).FirstOrDefault();

            if (formaPagamento == null)
            {
                formasNaoEncontradas.Add(formaPagtoTo);
                return;
            }

            // Brand matching uses formaPagtoTo.Bandeira directly and has no Outros fallback, so a
            // form with active term entries needs a brand name match.
            var formaPagamentoConvenioPrazo = formaPagamento.FORMAPAGAMENTOPRAZO
                .FirstOrDefault(p => p.DATADELETE is null && p.OPERADORACARTAO.NOME.ToLower() == formaPagtoTo.Bandeira.ToLower());

            if (formaPagamento.FORMAPAGAMENTOPRAZO.Any(p => p.DATADELETE is null) && formaPagamentoConvenioPrazo == null)
            {
                formasNaoEncontradas.Add(formaPagtoTo);
                return;
            }

            if (clsParametros.CodigoCaixaAberto != null)
            {
                var pagamentoInfoModel = new Consumer.ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoInfoModel();
                pagamentoInfoModel.CodigoPedido = codigoPedido;
                pagamentoInfoModel.CodigoCaixa = codigoCaixa;
                pagamentoInfoModel.CodigoFormaPagamento = formaPagamento.CODIGO;
                pagamentoInfoModel.Valor = payment.value;

                // Change is recorded only when changeFor exceeds the value: a changeFor of 100 on
                // a value of 72 stores 28. A null changeFor makes the lifted comparison false, so
                // no change is set.
                if (payment.changeFor > payment.value)
                    pagamentoInfoModel.ValorTroco = (payment.changeFor ?? 0) - payment.value;

                pagamentoInfoModel.OperadoraCartao = formaPagamentoConvenioPrazo?.CODIGOOPERADORACARTAO;
                // Code DIN gets no prefix; every other code is marked Pago Online or Levar Máquina
                // according to payment.prepaid.
                pagamentoInfoModel.Observacao = (payment.code == "DIN" ? "" : payment.prepaid ? "Pago Online - " : "Levar Máquina - ") + "Lanç. Aut.";
                SrvCreator.CriarPagamentoService().AdicionarPagamento(pagamentoInfoModel);
            }
            else if (habilitaPagamentosPrevistos)
            {
                // The forecast branch copies the same fields except the cash register code. As in
                // the hub variant, the global open-register code chooses between the two branches.
                var pagamentoPrevistoInfoModel = new Consumer.Services.Financeiro.PagamentoPrevistoInfoModel();
                pagamentoPrevistoInfoModel.CodigoPedido = codigoPedido;
                pagamentoPrevistoInfoModel.CodigoFormaPagamento = formaPagamento.CODIGO;
                pagamentoPrevistoInfoModel.Valor = payment.value;

                if (payment.changeFor > payment.value)
                    pagamentoPrevistoInfoModel.ValorTroco = payment.changeFor - payment.value;

                pagamentoPrevistoInfoModel.OperadoraCartao = formaPagamentoConvenioPrazo?.CODIGOOPERADORACARTAO;
                pagamentoPrevistoInfoModel.Observacao = (payment.code == "DIN" ? "" : payment.prepaid ? "Pago Online - " : "Levar Máquina - ") + "Lanç. Aut.";
                SrvCreator.CriarPagamentoService().AdicionarPagamentoPrevisto(pagamentoPrevistoInfoModel);
            }
        }

        /// <summary>
        /// Builds the user message listing unmatched hub payment methods, one block per method,
        /// separated by a blank line. Each block shows the method name from PaymentUtils, with the
        /// online flag set when Type is ONLINE, and adds a brand line only when the method has a
        /// card.
        /// </summary>
        public string ObterMensagemFormasNaoEncontradasDeliveryHub(List<Method> formasNaoEncontradas)
        {
            var mensagem = string.Empty + "As opções de pagamentos abaixo não foram identificadas corretamente, por isso não foram lançadas automaticamente." + Environment.NewLine +
                "Entre em contato com nossa equipe. Se desejar corrigir imediatamente, cadastre-as conforme abaixo:" + Environment.NewLine + Environment.NewLine +
                string.Join(Environment.NewLine + Environment.NewLine, formasNaoEncontradas.Select(f => $"Forma de Pagamento: {PaymentUtils.GetPaymentMethodName(f.Description, f.Type == "ONLINE", (int)OrderOriginProvider.iFood)} {(f.Card != null ? Environment.NewLine + "Bandeira: " + PaymentUtils.GetPaymentBrandName(f.Card.Brand) : string.Empty)}"));
            return mensagem;
        }

        /// <summary>
        /// Fetches the cancellation reasons for an integrated order. On failure, only the exception
        /// message is set; the exception is not attached and nothing is logged.
        /// </summary>
        public async Task<ListResponse<CancellationType>> ListaCodigosCancelamentos(int orderIntegrationId)
        {
            var response = new ListResponse<CancellationType>() { Success = false };
            try
            {
                var result = await this.BlocoDH.DeliveryHub.ListaCodigosCancelamentos(orderIntegrationId);
                response.Success = true;
                response.Model = result;
            }
            catch (Exception ex)
            {
                response.ErrorMessage = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Asks the hub whether delivery can be released for a coordinate pair. Any exception
        /// becomes a failed response that carries it.
        /// </summary>
        internal async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDelivery(double latitude, double longitude)
        {
            var response = new SingleResponse<LiberacaoDeliveryModel>() { Success = false };
            try
            {
                var result = await this.BlocoDH.DeliveryHub.ObterLiberacaoDelivery(latitude, longitude);
                response.Success = true;
                response.Model = result;
            }
            catch (Exception ex)
            {
                response = new SingleResponse<LiberacaoDeliveryModel>(ex);
            }

            return response;
        }

        /// <summary>
        /// Same check as the coordinate overload, keyed by a local order code instead.
        /// </summary>
        internal async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDelivery(int codPedido)
        {
            var response = new SingleResponse<LiberacaoDeliveryModel>() { Success = false };
            try
            {
                var result = await this.BlocoDH.DeliveryHub.ObterLiberacaoDelivery(codPedido);
                response.Success = true;
                response.Model = result;
            }
            catch (Exception ex)
            {
                response = new SingleResponse<LiberacaoDeliveryModel>(ex);
            }

            return response;
        }

        /// <summary>
        /// Requests a courier for a local order. Orders that came from the hub go back to the hub
        /// by their code. Any other order is rebuilt into a full delivery request from the local
        /// delivery record, with item prices spread by CalcularRateioInternal. Both paths pass the
        /// same log model to the hub, and any exception, including the missing-phone rule, is
        /// logged and returned inside a failed response.
        /// </summary>
        internal async Task<SingleResponse<RetornoSolicitacaoDeliveryModel>> SolicitarEntregaDeliveryAsync(int codPedido, string cotacaoId, FormaPagamentoEntrega formaPagamento)
        {
            var response = new SingleResponse<RetornoSolicitacaoDeliveryModel>() { Success = false };
            try
            {
                var pedido = this.Db.PEDIDOS.FirstOrDefault(x => x.CODIGO == codPedido);
                this.Db.RefreshEntity(pedido);

                // The log model records the quote and a payment label made of the method, plus a
                // space and the brand when a brand is present. It also records the order, delivery
                // and requested amounts, each falling back to 0 when conversion gives null, and
                // leaves CodigoPedidoIfood empty.
                LogSobDemandaModel logSobDemandaModel = new LogSobDemandaModel
                {
                    CodigoPedidoIfood = "",
                    CotacaoId = cotacaoId,
                    MetodoPagamento = $"{formaPagamento?.metodo}{(string.IsNullOrEmpty(formaPagamento?.bandeira) ? "" : $" {formaPagamento?.bandeira}")}",
                    ValorPedido = pedido.VALORTOTAL.ToDecimalOrNull() ?? 0.0M,
                    ValorEntrega = pedido.VALORENTREGA.ToDecimalOrNull() ?? 0.0M,
                    ValorSobDemanda = (formaPagamento?.valor)?.ToDecimalOrNull() ?? 0.0M,
                    Status = "Confirmado"
                };

                // The order's origin code decides the path: hub-origin orders need only the order
                // code, the current user and the payment choice.
                if (pedido.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.DeliveryHub)
                {
                    response.Model = await this.BlocoDH.DeliveryHub.SolicitarEntregador(codPedido, Settings.CodigoUsuario, formaPagamento, logSobDemandaModel);
                }
                else
                {
                    var delivery = this.Db.DELIVERY.FirstOrDefault(x => x.CODIGOPEDIDO == codPedido);
                    this.Db.RefreshEntity(delivery);

                    // Only digits are kept from the main phone; the first two become the area code
                    // and the rest the number. For example, (11) 98765-4321 gives 11 and
                    // 987654321. The country code is fixed at 55 and the address country at BR.
                    var telefone = delivery.CONTATOS.FONEPRINCIPAL.RetornaNumerosApenas();
                    // An empty phone stops the request with a rule error before any hub call.
                    if (String.IsNullOrEmpty(telefone))
                        throw new Consumer.CommonObjects.RuleValidationException("É necessário que o cliente tenha um telefone principal cadastrado.");

                    PedidoEntregaModel pedidoEntrega = new PedidoEntregaModel
                    {
                        codigoPedido = pedido.CODIGO,
                        cliente = new DeliveryIntegration.Domain.Models.Cliente
                        {
                            nome = delivery.NOME,
                            telefone = new Telefone
                            {
                                codigoPais = "55"
                            }
                        },
                        entrega = new Entrega
                        {
                            taxaRestaurante = pedido.VALORENTREGA.ToDouble(),
                            enderecoEntrega = new EnderecoEntrega
                            {
                                cep = delivery.CEP.RetornaNumerosApenas(),
                                numero = delivery.NUMERO,
                                rua = delivery.ENDERECO,
                                complemento = delivery.COMPLEMENTO,
                                bairro = delivery.BAIRRO,
                                cidade = delivery.CIDADE,
                                estado = delivery.UF,
                                pais = "BR",
                                referencia = delivery.REFERENCIA,
                                coordenadas = new Coordenadas
                                {
                                    latitude = delivery.ENDERECODB.LAT.ToDouble(),
                                    longitude = delivery.ENDERECODB.LON.ToDouble()
                                }
                            }
                        }
                    };

                    // A phone with fewer than two digits makes Substring throw, which ends in the
                    // catch as a failed response.
                    pedidoEntrega.cliente.telefone.codigoArea = telefone.Substring(0, 2);
                    pedidoEntrega.cliente.telefone.numero = telefone.Substring(2);

                    //Rateio
                    var itensRateio = this.CalcularRateioInternal(codPedido);
                    // The items carry the rateio-adjusted prices, so together they match the order
                    // value without the delivery fee.
                    pedidoEntrega.items = new List<ItemPedido>(itensRateio);

                    //PAGAMENTO
                    if (formaPagamento != null)
                    {
                        // Payment is added only when a choice was given. It holds a single method
                        // whose value is the full order total, and it always carries a card object
                        // with the chosen brand, which may be empty.
                        pedidoEntrega.pagamento = new DeliveryIntegration.Domain.Models.Pagamento
                        {
                            metodos = new List<Metodo>
                                {
                                    new Metodo
                                    {
                                        metodo = formaPagamento.metodo,
                                        tipo = formaPagamento.tipoPagamento,
                                        valor = pedido.VALORTOTAL.ToDouble(),
                                        cartao = new Cartao
                                        {
                                            bandeira = formaPagamento.bandeira
                                        }
                                    }
                                }
                        };
                    }

                    response.Model = await this.BlocoDH.DeliveryHub.SolicitarEntregaDelivery(pedidoEntrega, logSobDemandaModel);
                }

                // Success is set only after the hub call returns; a null model from the hub still
                // counts as success.
                response.Success = true;
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                response = new SingleResponse<RetornoSolicitacaoDeliveryModel>(ex);
            }

            return response;
        }

        /// <summary>
        /// Spreads the order's service charge and discount over its top-level items, those with no
        /// CODIGOPAI, so that their net values add up to VALORTOTAL minus VALORENTREGA. Each item
        /// is then converted into a hub ItemPedido. The result has one entry per top-level item; a
        /// failed calculation, or an item missing from the calculator output, throws.
        /// </summary>
        private IEnumerable<ItemPedido> CalcularRateioInternal(int codPedido)
        {
            IList<ItemPedido> itensPedido = new List<ItemPedido>();
            ItemPedido itemPedido;
            Consumer.Services.Rateio.ItemRateado<int> itemRateado;
            decimal valorAcrescimo = 0, valorDesconto = 0, valorGorjetaItem = 0;

            var pedido = this.Db.PEDIDOS.FirstOrDefault(x => x.CODIGO == codPedido);
            this.Db.RefreshEntity(pedido);

            // Tip and ICMS relief are passed as zero, so only the service charge and the discount
            // move the values; ValorBase is the stored items total.
            valorAcrescimo = pedido.TOTALSERVICO.ToDecimal();
            valorDesconto = pedido.TOTALDESCONTO.ToDecimal();
            var valorFinalEntrega = pedido.VALORTOTAL.ToDecimal() - pedido.VALORENTREGA.ToDecimal();

            // Items go to the calculator sorted by gross value ascending, with a null VALORTOTAL
            // taken as zero. The output is matched back by Id, so this order does not affect the
            // mapping below.
            var itensRateio = pedido.ITENSPEDIDO.Where(x => x.CODIGOPAI == null).OrderBy(r => r.VALORTOTAL ?? 0.0M).Select(r => new Consumer.Services.Rateio.ItemRateio<int>
            {
                Id = r.CODIGO,
                ValorBruto = r.VALORTOTAL ?? 0.0M
            }).ToList();

            // ValorMinimoItem keeps each item at 0.01 or more after the spread, so no item reaches
            // the hub with a zero price.
            var calculadoraRateioParam = new Consumer.Services.Rateio.CalculadoraRateioParam<int>()
            {
                Itens = itensRateio,
                ValorBase = pedido.VALORTOTALITENS.ToDecimal(),
                ValorGorjetaItem = valorGorjetaItem,
                ValorAcrescimo = valorAcrescimo,
                ValorDesconto = valorDesconto,
                ValorDescontoIcmsDeson = 0.0M,
                ValorFinal = valorFinalEntrega,
                ValorMinimoItem = 0.01M,
                ExibirItens = false
            };
            var calculadoraRateio = new Consumer.Services.Rateio.CalculadoraRateio<int>(this.Logger, calculadoraRateioParam);
            var response = calculadoraRateio.Calcular();
            // A failed calculation throws out of this method, which ends the delivery request in
            // its catch.
            response.ThrowWhenFalse();
            var itensResult = response.Model;

            var itensPedidoOrdenados = pedido.ITENSPEDIDO.Where(x => x.CODIGOPAI == null).ToList();
            foreach (var item in itensPedidoOrdenados)
            {
                itemRateado = itensResult.Where(r => r.Id == item.CODIGO).FirstOrDefault();
                if (itemRateado == null)
                    throw new Consumer.CommonObjects.RuleValidationException($"Item {item.CODIGO} não foi rateado.");

                // The hub id is a fresh GUID on every call, so repeated requests send different
                // item ids; a quantity below 1 is sent as 1.
                itemPedido = new ItemPedido
                {
                    id = Guid.NewGuid().ToString(),
                    nome = item.NomeComDetalheQuebraLinha,
                    codigoExterno = "",
                    quantidade = item.QUANTIDADE.ToInt32() > 0 ? item.QUANTIDADE.ToInt32() : 1,
                    precoComplemento = 0,
                    complementos = new List<Complemento>(),
                };

                // The unit price is the net value divided by the quantity, cut to two decimals by
                // Truncar. What the cut loses goes into precoComplemento, so preco plus
                // precoComplemento equals the net value. For example, net 10.00 over 3 units gives
                // a unit price of 3.33, preco 9.99 and precoComplemento 0.01.
                var precoUnitario = FormatacaoHelper.Truncar(itemRateado.ValorLiquido / itemPedido.quantidade, 2);
                var preco = itemPedido.quantidade * precoUnitario;
                var precoComplemento = itemRateado.ValorLiquido - preco;

                itemPedido.precoUnitario = (double)precoUnitario;
                itemPedido.preco = (double)preco;
                itemPedido.precoComplemento = (double)precoComplemento;
                itemPedido.precoTotal = (double)itemRateado.ValorLiquido;
                itensPedido.Add(itemPedido);
            }
            return itensPedido;
        }

        /// <summary>
        /// Returns the hub tracking data for a local order, or a failed response that carries the
        /// exception.
        /// </summary>
        internal async Task<SingleResponse<RastreamentoPedidoResponseModel>> ObterRastreamentoEntregaAsync(int codigoPedido)
        {
            var response = new SingleResponse<RastreamentoPedidoResponseModel>() { Success = false };

            try
            {
                var result = await this.BlocoDH.DeliveryHub.ObterRastreamentoEntrega(codigoPedido);

                response.Success = true;
                response.Model = result;

            }
            catch (Exception e)
            {
                response = new SingleResponse<RastreamentoPedidoResponseModel>(e);
            }

            return response;
        }
        /// <summary>
        /// Fetches iFood reviews between the two dates, passing quantidade through to the hub; any
        /// exception comes back inside the failed response.
        /// </summary>
        internal async Task<ListResponse<AvaliacoesModel>> ObterAvaliacaoAsync(DateTime dataInicial, DateTime dataFinal, int quantidade)
        {
            var response = new ListResponse<AvaliacoesModel>() { Success = false };

            try
            {
                var result = await this.BlocoDH.DeliveryHub.ObterAvaliacao(OrderOriginProvider.iFood,dataInicial,dataFinal,quantidade);

                response.Success = true;
                response.Model = result;

            }
            catch (Exception e)
            {
                response = new ListResponse<AvaliacoesModel>(e);
            }

            return response;
        }
    }
}
