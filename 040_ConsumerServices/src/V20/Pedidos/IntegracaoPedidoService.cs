/*
 * Public contract of the order-integration service. It builds integration and delivery views of an
 * order from MeldaNia or DeliveryHub data, and passes delivery release, request and tracking calls
 * to the online-order service. ObterInfoIntegracao picks a path by the order's origin. It loads
 * provider data through the private RetornarJson*Internal helpers, then copies receipt text,
 * indented JSON and provider details into the result. ObterInfoIntegracaoEntrega starts from the
 * shipping record; when that record points to an integration order, it loads the order through the
 * same DeliveryHub helper. The synchronous methods return failures inside the response, and the
 * async ones return the online-order service's response unchanged.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CALVONO.Common;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.V20.Pedidos
{
    public partial class IntegracaoPedidoService : ServiceUnit, IIntegracaoPedidoService
    {
        #region Métodos Privados

        #endregion

        #region CONTRATO (Métodos)

        /// <summary>
        /// Builds the integration view of an order for the MeldaNia or DeliveryHub origin. Any
        /// other origin returns an empty model with provider code 0 and an empty name. Failures
        /// come back inside the response and are not thrown.
        /// </summary>
        public SingleResponse<IntegracaoInfoModel> ObterInfoIntegracao(int codPedido, bool faultItens)
        {
            SingleResponse<IntegracaoInfoModel> response;

            ProvedorPedidoModel provedorPedidoModel = null;

            try
            {
                var retorno = new IntegracaoInfoModel();
                var pedido = Options.Unit.Pedido.Find(codPedido);
                var service = SrvCreator?.CriarDeliveryHubDataService();
                if (PedidoUtils.IsMeldaNia(pedido))
                {                    
                    // The origin is taken from the order row itself, cast to the PedidoOrigens
                    // enum.
                    retorno.Origem = (PedidoOrigens)pedido.CODIGOPEDIDOORIGEM;

                    // This never returns null. When no MeldaNia row or JSON exists, Json stays
                    // empty and no receipt or JSON is set.
                    provedorPedidoModel = RetornarJsonMeldaNiaInternal(codPedido);

                    var formatadorImpressao = new Formatadores.FormatadorCupomMeldaNia();

                    if (!string.IsNullOrEmpty(provedorPedidoModel.Json))
                    {
                        // The receipt is formatted again here from the raw JSON, so the Cupom
                        // prepared by RetornarJsonMeldaNiaInternal is not used on this path.
                        retorno.Cupom = formatadorImpressao.FormatarPedido(provedorPedidoModel.Json).ToString();
                    }

                    if (!string.IsNullOrEmpty(provedorPedidoModel.Json))
                    {
                        // The stored JSON is reparsed and re-indented for display. Text that is
                        // not valid JSON throws here, and the outer catch fails the whole
                        // response.
                        retorno.Json = JToken.Parse(provedorPedidoModel.Json)
                                         .ToString(Formatting.Indented);
                    }
                }
                else if (PedidoUtils.IsDeliveryHub(pedido))
                {
                    // With faultItens set, the model built from the hub order replaces the empty
                    // one. It carries the provider, cancel, shippable and dispute flags and the
                    // non-integrated items. Without faultItens, only the origin, receipt, JSON and
                    // provider fields are filled.
                    if (faultItens)
                    {
                        retorno = SelecionarIntegracaoInfoDeliveryHubInternal(codPedido);
                    }

                    retorno.Origem = PedidoOrigens.DeliveryHub;

                    var param = new ProvedorParam { CodigoPedido = codPedido };

                    // If the first load throws, the error is logged with the order code and the
                    // load is retried once after a blocking three-second wait. If the retry also
                    // throws, the outer catch returns a failed response.
                    try
                    {
                        provedorPedidoModel = RetornarJsonDeliveryHubInternal(param);
                    }
                    catch (Exception ex)
                    {
                        Logger?.WriteException(ex);
                        Logger?.WriteInfo($"Pedido: {codPedido}");
                        Task.Delay(TimeSpan.FromSeconds(3.0))
                            .Wait();

                        provedorPedidoModel = RetornarJsonDeliveryHubInternal(param);
                    }

                    var formatadorImpressao = new Formatadores.FormatadorCupomDeliveryHub();

                    // The helper delivers the DeliveryHub receipt ready to use, with the event
                    // history already appended. It stays empty when either the processed or the
                    // original JSON is missing.
                    if (!string.IsNullOrEmpty(provedorPedidoModel.Cupom))
                    {
                        retorno.Cupom = provedorPedidoModel.Cupom;
                    }

                    if (!string.IsNullOrEmpty(provedorPedidoModel.Json))
                    {
                        retorno.Json = JToken.Parse(provedorPedidoModel.Json)
                                         .ToString(Formatting.Indented);
                    }

                    // The original JSON is displayed separately from the processed one. Both are
                    // re-indented, and invalid text in either one fails the response.
                    if (!string.IsNullOrEmpty(provedorPedidoModel.JsonOriginal))
                    {
                        retorno.JsonOriginal = JToken.Parse(provedorPedidoModel.JsonOriginal)
                                                    .ToString(Formatting.Indented);
                    }
                }

                // provedorPedidoModel stays null only when the order is neither MeldaNia nor
                // DeliveryHub.
                retorno.ProvedorOrigem.Codigo = provedorPedidoModel != null ? provedorPedidoModel.ProvedorOrigem.Codigo : (short)0;
                // For orders of any other origin, the name falls back to an empty string and
                // AgendadoPara stays null.
                retorno.ProvedorOrigem.Nome = provedorPedidoModel?.ProvedorOrigem?.Nome ?? "";
                retorno.AgendadoPara = provedorPedidoModel?.AgendadoPara;

                response = new SingleResponse<IntegracaoInfoModel>(retorno);
            }
            catch (Exception ex)
            {
                // Exceptions here are returned inside the response without being written to the
                // logger.
                response = new SingleResponse<IntegracaoInfoModel>(ex);
            }

            return response;
        }

        public SingleResponse<IntegracaoEntregaInfoModel> ObterInfoIntegracaoEntrega(int codPedido)
        {
            // The response starts as unsuccessful. A failed lookup or a missing shipping record
            // therefore returns Success false with no model and no error text.
            var response = new SingleResponse<IntegracaoEntregaInfoModel> { Success = false };

            try
            {
                var retorno = new IntegracaoEntregaInfoModel();

                var service = SrvCreator?.CriarDeliveryHubDataService();

                var responseOrderShipping = service.SelectEntregaPorPedido(codPedido);
                if (responseOrderShipping.Success && responseOrderShipping.Model != null)
                {
                    // These fields are copied straight from the shipping record. They are filled
                    // even when no integration order is linked yet.
                    retorno.ProvedorOrigem.Codigo = responseOrderShipping.Model.PROVIDERORIGIN;
                    retorno.UrlRastreio = responseOrderShipping.Model.TRACKINGURL;
                    retorno.Valor = responseOrderShipping.Model.VALUE;
                    retorno.OrderIntegrationId = responseOrderShipping.Model.ORDERINTEGRATIONID;
                    retorno.FormaPagamento = responseOrderShipping.Model.METHOD;
                    retorno.Bandeira = responseOrderShipping.Model.BRAND;

                    // The shipping record's integration-order id decides the path. When it is set,
                    // the provider JSON and receipt are loaded by that id. When it is missing,
                    // only the fixed message below fills the receipt.
                    if (retorno.OrderIntegrationId.HasValue)
                    {
                        //Preenche os campos de Impressão e JSON
                        ProvedorPedidoModel provedorPedidoModel = null;

                        var param = new ProvedorParam { CodigoOrderIntegration = retorno.OrderIntegrationId };

                        // This call is not retried, unlike in ObterInfoIntegracao. Whatever it
                        // throws reaches the catch below and fails the response.
                        provedorPedidoModel = RetornarJsonDeliveryHubInternal(param);

                        var formatadorImpressao = new Formatadores.FormatadorCupomDeliveryHub();

                        if (!string.IsNullOrEmpty(provedorPedidoModel.Json))
                        {
                            // The receipt is produced again by the formatter from the provider
                            // model, so the helper's Cupom, with its event history, is not used on
                            // this path. It is only built when processed JSON exists.
                            retorno.Cupom = formatadorImpressao.FormatarPedido(provedorPedidoModel)
                                                               .ToString();
                        }

                        if (!string.IsNullOrEmpty(provedorPedidoModel.Json))
                        {
                            retorno.Json = JToken.Parse(provedorPedidoModel.Json)
                                                 .ToString(Formatting.Indented);
                        }

                        if (!string.IsNullOrEmpty(provedorPedidoModel.JsonOriginal))
                        {
                            retorno.JsonOriginal = JToken.Parse(provedorPedidoModel.JsonOriginal)
                                                        .ToString(Formatting.Indented);
                        }
                    }
                    else
                    {
                        // This text fills the receipt field while the shipping record has no
                        // integration order.
                        retorno.Cupom = "Entrega ainda não confirmada pelo iFood";
                    }

                    // Success becomes true only after a shipping record was found and mapped,
                    // whichever branch ran.
                    response.Success = true;
                    response.Model = retorno;
                }
            }
            catch (Exception ex)
            {
                response = new SingleResponse<IntegracaoEntregaInfoModel>(ex);
            }

            return response;
        }

        /// <summary>
        /// This method and the next three are pass-throughs to the IFood member of the online-order
        /// service. Its response is returned unchanged, with no logging or exception wrapping here.
        /// </summary>
        public async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(double latitude, double longitude)
        {
            var response = await SrvCreator?.CriarPedidoOnlineService()
                                           .IFood.ObterLiberacaoDelivery(latitude, longitude);

            return response;
        }

        public async Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(int codPedido)
        {
            var response = await SrvCreator?.CriarPedidoOnlineService()
                                           .IFood.ObterLiberacaoDelivery(codPedido);

            return response;
        }

        public async Task<SingleResponse<RetornoSolicitacaoDeliveryModel>> SolicitarEntregaDeliveryAsync(int codPedido, 
            string cotacaoId, FormaPagamentoEntrega formaPagamento)
        {
            // The quote id and payment form go through as given. Checking them is left to the
            // online-order service.
            var response = await SrvCreator?.CriarPedidoOnlineService()
                                           .IFood.SolicitarEntregaDeliveryAsync(codPedido, cotacaoId, formaPagamento);

            return response;
        }

        public async Task<SingleResponse<RastreamentoPedidoResponseModel>> ObterRastreamentoEntregaAsync(int codPedido)
        {
            var response = await SrvCreator?.CriarPedidoOnlineService()
                                           .IFood.ObterRastreamentoEntregaAsync(codPedido);

            return response;
        }

        #endregion

        #region Métodos Privados
        /// <summary>
        /// The first MeldaNia record linked to the order is used. Any further records are ignored.
        /// </summary>
        private ProvedorPedidoModel RetornarJsonMeldaNiaInternal(int codPedido)
        {
            // The model is created with the MeldaNia provider up front, so callers get a non-null
            // model with that provider even when nothing is found.
            ProvedorPedidoModel retorno = new ProvedorPedidoModel(ProvedoresOrigem.MeldaNia);

            var listaMeldaNiaPedido = Options.Unit.MeldaNiaPedido
                                                  .ListarCodigoPorPedido(codPedido);

            // An order without linked MeldaNia codes returns the empty model. Otherwise only the
            // first listed code is loaded.
            if (listaMeldaNiaPedido.Count() == 0) return retorno;

            var meldaNiaPedido = Options.Unit.MeldaNiaPedido
                                            .Find(listaMeldaNiaPedido.FirstOrDefault());

            if (meldaNiaPedido == null) return retorno;

            // A record with empty JSON leaves both Json and Cupom empty, which ObterInfoIntegracao
            // treats as having no data to show.
            if (!string.IsNullOrEmpty(meldaNiaPedido.JSON))
            {
                retorno.Json        = meldaNiaPedido.JSON;
                // If the JSON cannot be formatted, Cupom holds the fixed error text while Json
                // still holds the raw payload.
                retorno.Cupom = ExibirPedidoMeldaNia(meldaNiaPedido.JSON);
            }

            return retorno;
        }

        private ProvedorPedidoModel RetornarJsonDeliveryHubInternal(ProvedorParam param)
        {
            ProvedorPedidoModel retorno = new ProvedorPedidoModel();

            SingleResponse<OrderIntegration> responseOrderIntegration = null;

            var service = SrvCreator?.CriarDeliveryHubDataService();

            // The order code wins when both keys are set; the integration-order id is used only
            // when the order code is null.
            if (param.CodigoPedido != null)
            {
                responseOrderIntegration = service.BuscarOrderIntegrationPorPedidoWithIncludes(param.CodigoPedido.Value);
            }
            else if (param.CodigoOrderIntegration != null)
            {
                responseOrderIntegration = service.BuscarOrderIntegration(param.CodigoOrderIntegration.Value);
            }
            else
            {
                responseOrderIntegration.ErrorMessage = "Parametro inválido.";
            }
            responseOrderIntegration.ThrowWhenFalse();

            var orderIntegration = responseOrderIntegration.Model;

            //Obtém o nome do provedor de origem
            retorno.ProvedorOrigem.Codigo = orderIntegration.PROVIDERORIGIN;
            // MeldaNia orders routed through the hub get the enum name as their provider name, and
            // other providers take the name from the included provider row.
            if (orderIntegration.PROVIDERORIGIN == (int)ProvedoresOrigem.MeldaNia)
            {
                retorno.ProvedorOrigem.Nome = nameof(ProvedoresOrigem.MeldaNia);
            } else
            {
                retorno.ProvedorOrigem.Nome = orderIntegration.DELIVERYHUBPROVIDER?.NAME;
            }

            // Json, JsonOriginal and Cupom are filled only when both the processed and the
            // original JSON are present. For example, with processed JSON stored but ORIGINALJSON
            // null, the caller gets only the provider code and name, with no receipt and no JSON.
            if (!string.IsNullOrEmpty(orderIntegration.JSON?.PROCESSEDJSON))
            {
                if (!string.IsNullOrEmpty(orderIntegration.JSON?.ORIGINALJSON))
                {
                    retorno.Json = orderIntegration.JSON.PROCESSEDJSON;
                    retorno.JsonOriginal = orderIntegration.JSON.ORIGINALJSON;
                    // The receipt is built from the processed JSON, and the order's events are
                    // appended by ExibirPedidoDeliveryHub.
                    retorno.Cupom = ExibirPedidoDeliveryHub(orderIntegration.JSON.PROCESSEDJSON, orderIntegration);
                }
            }

            return retorno;
        }


        #endregion
    }
}
