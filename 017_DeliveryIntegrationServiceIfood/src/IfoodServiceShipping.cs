/*
 * Turns local delivery data into iFood shipping API calls and keeps a local OrderShipping record
 * of each delivery. EnviarPedidoDelivery and SolicitarEntregador write a shipping row after the
 * remote call succeeds. CancelarEntregador marks that row deleted, while RastrearPedido and
 * ObterDadosEnderecoEntrega read it back. Most methods first resolve a local OrderIntegration to
 * get the iFood order id (ORIGINALID), then call _shippingIfoodService with a fresh TokenIfood()
 * token. Every method except the on-demand log helper logs exceptions through the optional _logger
 * and rethrows them; RegistrarLogSobDemanda logs and swallows them instead.
 */
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Service.Ifood.Mappers;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using Customer = DeliveryIntegration.Service.Ifood.Models.Request.Customer;
using Delivery = DeliveryIntegration.Service.Ifood.Models.Request.Delivery;
using DeliveryAddress = DeliveryIntegration.Service.Ifood.Models.Request.DeliveryAddress;
using Coordinates = DeliveryIntegration.Service.Ifood.Models.Request.Coordinates;
using Item = DeliveryIntegration.Service.Ifood.Models.Request.Item;
using Payments = DeliveryIntegration.Service.Ifood.Models.Request.Payments;
using Method = DeliveryIntegration.Service.Ifood.Models.Request.Method;
using Cash = DeliveryIntegration.Service.Ifood.Models.Request.Cash;
using Card = DeliveryIntegration.Service.Ifood.Models.Request.Card;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService
    {
        /// <summary>
        /// Builds the full iFood request from the local order, posts it, stores the returned id and
        /// tracking URL in a new OrderShipping row, and then registers the on-demand log.
        /// cliente.telefone, enderecoEntrega.coordenadas, items and each item's complementos are
        /// dereferenced without checks, so they must be non-null; only pagamento is treated as
        /// optional.
        /// </summary>
        public async Task<RetornoSolicitacaoDeliveryModel> EnviarPedidoDelivery(PedidoEntregaModel order, LogSobDemandaModel log)
        {
            try
            {
                // The request is filled in stages (customer, delivery, items, payments) before a
                // single post, so nothing reaches iFood until the whole object is built.
                var orderIfood = new ShippingOrderRequest();
                orderIfood.customer = new Customer
                {
                    name = order.cliente.nome,
                    phone = new Phone
                    {
                        countryCode = order.cliente.telefone.codigoPais,
                        areaCode = order.cliente.telefone.codigoArea,
                        number = order.cliente.telefone.numero
                    }
                };

                orderIfood.delivery = new Delivery
                {
                    merchantFee = order.entrega.taxaRestaurante,
                    deliveryAddress = new DeliveryAddress
                    {
                        postalCode = order.entrega.enderecoEntrega.cep,
                        streetNumber = order.entrega.enderecoEntrega.numero,
                        streetName = order.entrega.enderecoEntrega.rua,
                        complement = order.entrega.enderecoEntrega.complemento,
                        neighborhood = order.entrega.enderecoEntrega.bairro,
                        city = order.entrega.enderecoEntrega.cidade,
                        state = order.entrega.enderecoEntrega.estado,
                        country = order.entrega.enderecoEntrega.pais,
                        reference = order.entrega.enderecoEntrega.referencia,
                        coordinates = new Coordinates
                        {
                            latitude = order.entrega.enderecoEntrega.coordenadas.latitude,
                            longitude = order.entrega.enderecoEntrega.coordenadas.longitude
                        }
                    }
                };

                orderIfood.items = new List<Item>();
                // Items and options are copied field by field in their original order; prices such
                // as totalPrice and optionsPrice are passed through as given, not recomputed from
                // quantities or options.
                foreach (var item in order.items)
                {
                    var itemRequest = new Item()
                    {
                        id = item.id,
                        name = item.nome,
                        externalCode = item.codigoExterno,
                        quantity = item.quantidade,
                        unitPrice = item.precoUnitario,
                        price = item.preco,
                        optionsPrice = item.precoComplemento,
                        totalPrice = item.precoTotal,
                        options = new List<Option>()
                    };

                    itemRequest.options = new List<Option>();
                    // Each complemento becomes one Option with its own index, quantity and prices;
                    // an item with an empty complementos list is sent with an empty options list.
                    foreach (var complemento in item.complementos)
                    {
                        itemRequest.options.Add(new Option
                        {
                            id = complemento.id,
                            name = complemento.nome,
                            externalCode = complemento.codigoExterno,
                            index = complemento.index,
                            quantity = complemento.quantidade,
                            unitPrice = complemento.precoUnitario,
                            price = complemento.preco
                        });
                    }

                    orderIfood.items.Add(itemRequest);
                }

                // With no pagamento, payments stays unset on the request, and the METHOD and BRAND
                // columns saved below come out null through the null-conditional chain.
                if (order.pagamento != null)
                {
                    orderIfood.payments = new Payments
                    {
                        methods = new List<Method>()
                    };

                    foreach (var pagamento in order.pagamento.metodos)
                    {
                        var pagamentoRequest = new Method
                        {
                            method = pagamento.metodo,
                            type = pagamento.tipo,
                            value = pagamento.valor
                        };

                        // Only the literal "CASH" gets a cash block; every other method value
                        // gets a card block when card data is present.
                        if (pagamento.metodo == "CASH")
                        {
                            // changeFor is filled from the same valor that is sent as the method's
                            // value.
                            pagamentoRequest.cash = new Cash
                            {
                                changeFor = pagamento.valor
                            };
                        }
                        else if (pagamento.cartao != null)
                        {
                            // A non-CASH method without cartao gets neither a cash nor a card
                            // block, only method, type and value.
                            pagamentoRequest.card = new Card
                            {
                                brand = pagamento.cartao.bandeira
                            };
                        }
                        // Insertion order matters: only the first method in this list is later
                        // copied into the shipping row's METHOD and BRAND.
                        orderIfood.payments.methods.Add(pagamentoRequest);
                    }
                }

                //Envia o pedido para o IFood entregar o pedido
                var response = (await _shippingIfoodService.PostOrder(await TokenIfood(), MerchantId(), orderIfood))
                    .ContentToObject<ShippingOrderResponse>(true);

                //Registra se deu tudo certo
                var orderShipping = new OrderShipping
                {
                    EXTERNALID = response.id,
                    LOCALORDERID = order.codigoPedido,
                    ORDERINTEGRATIONID = null,
                    PROVIDERORIGIN = (short)OrderOriginProvider.Ifood,
                    TRACKINGURL = response.trackingUrl,
                    VALUE = orderIfood.delivery?.merchantFee,
                    METHOD = orderIfood.payments?.methods?.FirstOrDefault()?.method,
                    BRAND = orderIfood.payments?.methods?.FirstOrDefault()?.card?.brand,
                    INSERTEDAT = DateTime.Now
                };

                // The row links the local order to the id iFood returned. ORDERINTEGRATIONID is
                // left null because this path starts from a PedidoEntregaModel, not from an
                // existing integration. VALUE is the merchant fee. With methods [CREDIT with card
                // brand VISA, CASH], METHOD becomes CREDIT and BRAND becomes VISA.
                _orderShippingRepositorio.Insert(orderShipping);


                var pedidoDelivery = new RetornoSolicitacaoDeliveryModel();
                pedidoDelivery.ExternalOrderId = response.id;
                pedidoDelivery.UrlRastreio = response.trackingUrl;
                // The log is tagged with the same iFood id returned to the caller, so log entries
                // and the shipping row can be matched.
                log.CodigoPedidoIfood = response.id;

                // Called after the insert; RegistrarLogSobDemanda never throws, so a logging
                // failure cannot fail a delivery that was already sent and stored.
                await RegistrarLogSobDemanda(log);
                
                return pedidoDelivery;
            }
            catch (Exception e)
            {
                // throw; rethrows the original exception with its stack trace after logging, so
                // callers still see the failure.
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Posts the on-demand log using an access token from the consumer settings callback rather
        /// than the iFood token. Any exception is logged and not rethrown, so every caller
        /// continues as if the log succeeded.
        /// </summary>
        internal async Task RegistrarLogSobDemanda(LogSobDemandaModel log)
        {
            try
            {
                // If the settings or the callback is null, the expression yields null, and
                // awaiting null throws a NullReferenceException that the catch below logs.
                var token = await _consumerSettingsModel?.GetAccessTokenCallback?.Invoke();
                await _ifoodConsumerService.LogSobDemanda(token, log);
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
            }
        }

        /// <summary>
        /// Asks iFood to send a driver for an order that already has an integration record, then
        /// stores an OrderShipping row with the chosen payment details. formaPagamento may be null,
        /// in which case no id is sent and VALUE, METHOD and BRAND are saved as null.
        /// </summary>
        public async Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregador(int localOrderId, int localUserId, FormaPagamentoEntrega formaPagamento, LogSobDemandaModel log)
        {
            try
            {
                // Unlike the other methods here, this lookup goes by the local order id through
                // SelectPorPedido.
                var orderIntegration = _orderIntegrationRepositorio.SelectPorPedido(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                //Envia a solicitação de entregador
                await _shippingIfoodService.PostRequestDriver(await TokenIfood(), orderIntegration.ORIGINALID, formaPagamento?.id);

                // EXTERNALID reuses the integration's ORIGINALID, so later tracking of this order
                // queries iFood with that id. TRACKINGURL stays null because the driver request's
                // response is not read. LOCALUSERID records who asked for the driver.
                var orderShipping = new OrderShipping
                {
                    EXTERNALID = orderIntegration.ORIGINALID,
                    LOCALORDERID = localOrderId,
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    PROVIDERORIGIN = (short)OrderOriginProvider.Ifood,
                    TRACKINGURL = null,
                    VALUE = formaPagamento?.valor,
                    METHOD = formaPagamento?.metodo,
                    BRAND = formaPagamento?.bandeira,
                    LOCALUSERID = localUserId,
                    INSERTEDAT = DateTime.Now
                };

                _orderShippingRepositorio.Insert(orderShipping);

                // Both fields are null on this path, so callers get an empty result even when the
                // request succeeds.
                var retornoSolicitacaoDeliveryModel = new RetornoSolicitacaoDeliveryModel();
                retornoSolicitacaoDeliveryModel.ExternalOrderId = null;
                retornoSolicitacaoDeliveryModel.UrlRastreio = null;

                // The log is tagged with the integration's iFood id before it is registered.
                log.CodigoPedidoIfood = orderIntegration.ORIGINALID;
                await RegistrarLogSobDemanda(log);

                return retornoSolicitacaoDeliveryModel;
                
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }


        /// <summary>
        /// Cancels a requested driver and then marks the local shipping row deleted. It returns
        /// true only on full success; every failure, whether a missing record, an API refusal or a
        /// repository error, surfaces as a thrown exception.
        /// </summary>
        public async Task<Boolean> CancelarEntregador(int orderIntegrationId)
        {
            try
            {
                var appSettings = _appSettingsService.Ler((short)OrderOriginProvider.Ifood);

                // Looked up by primary key; the same id is later used to find the shipping row by
                // integration.
                var orderIntegration = _orderIntegrationRepositorio.Select(orderIntegrationId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var sendResult = await _shippingIfoodService.PostCancelRequestDriver(await TokenIfood(), orderIntegration.ORIGINALID);
                // A refused cancellation throws before the database is touched, so the shipping
                // row stays active. The status code is passed to
                // IntegrationApiException.EhPermanente to set the exception's permanence flag.
                if (!sendResult.Success)
                    throw new IntegrationApiException(sendResult.StatusCode, null,
                        $"Não foi possível cancelar o entregador do pedido iFood {orderIntegration.ID}: {sendResult.Content}", IntegrationApiException.EhPermanente(sendResult.StatusCode), "Ifood");


                var orderShipping = _orderShippingRepositorio.SelectPorOrderIntegration(orderIntegrationId);
                if (orderShipping == null)
                    throw new Exception("OrderShipping não encontrado");

                // The row is soft-deleted by stamping DELETEDAT with local time; it is updated,
                // not removed.
                orderShipping.DELETEDAT = DateTime.Now;
                _orderShippingRepositorio.Update(orderShipping);
                
                // A new log model is built here because this method receives none; it carries the
                // iFood id and the status "Cancelado".
                var logSobDemandaModel = new LogSobDemandaModel();
                logSobDemandaModel.CodigoPedidoIfood = orderIntegration.ORIGINALID;
                logSobDemandaModel.Status = "Cancelado";
                await RegistrarLogSobDemanda(logSobDemandaModel);

                return true;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Resolves the shipping row for the local order and asks iFood for tracking with its
        /// EXTERNALID. That is the id returned by EnviarPedidoDelivery, or the integration's
        /// ORIGINALID when the row came from SolicitarEntregador.
        /// </summary>
        public async Task<RastreamentoPedidoResponseModel> RastrearPedido(int localOrderId)
        {
            try
            {
                var orderShipping = _orderShippingRepositorio.SelectPorPedido(localOrderId);
                if (orderShipping == null)
                    throw new Exception("OrderIntegration não encontrado");

                // The raw API content is deserialized straight into the local response model, with
                // no mapper in between.
                var rastreamentoPedido = (await _shippingIfoodService.GetTrackTheOrder(await TokenIfood(), orderShipping.EXTERNALID))
                                            .ContentToObject<RastreamentoPedidoResponseModel>();
                return rastreamentoPedido;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Accepts a pending delivery address change. Unlike CancelarEntregador, an unsuccessful
        /// API response is reported as false rather than thrown; only a missing record or an
        /// exception in the call throws.
        /// </summary>
        public async Task<Boolean> AceitarAlteracaoEnderecoEntrega(int localOrderId)
        {
            try
            {
                // localOrderId is passed to Select, the same lookup used by CancelarEntregador for
                // integration ids.
                var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var aceitarAlteracaoEnderecoEntrega = await _shippingIfoodService.PostAcceptDeliveryAddressChange(await TokenIfood(), orderIntegration.ORIGINALID);

                return aceitarAlteracaoEnderecoEntrega.Success;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends a new delivery address for the integrated order after ShippingMapper converts the
        /// local EnderecoEntrega to the iFood address shape. The API's Success flag is returned as
        /// is.
        /// </summary>
        public async Task<Boolean> SolicitarAlteracaoEnderecoEntrega(int localOrderId, EnderecoEntrega enderecoEntrega)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var deliveryAddress = ShippingMapper.ToDeliveryAddress(enderecoEntrega);

                var solicitarAlteracaoEnderecoEntrega = await _shippingIfoodService.PostDeliveryAddressChangeRequest(await TokenIfood(), orderIntegration.ORIGINALID, deliveryAddress);

                return solicitarAlteracaoEnderecoEntrega.Success;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Rejects a pending address change; failures from the API are reported through the
        /// returned Success flag.
        /// </summary>
        public async Task<Boolean> RejeitarAlteracaoEnderecoEntrega(int localOrderId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var rejeitarAlteracaoEnderecoEntrega = await _shippingIfoodService.PostDenyDeliveryAddressChange(await TokenIfood(), orderIntegration.ORIGINALID);

                return rejeitarAlteracaoEnderecoEntrega.Success;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Confirms the customer's address for the integrated order, returning the API's Success
        /// flag.
        /// </summary>
        public async Task<Boolean> ConfirmarEnderecoUsuario(int localOrderId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var resultado = await _shippingIfoodService.PostUserConfirmAddress(await TokenIfood(), orderIntegration.ORIGINALID);

                return resultado.Success;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Fetches iFood's safe-delivery data for the order and maps it to the local EntregaSegura
        /// model through ShippingMapper.ToModel.
        /// </summary>
        public async Task<EntregaSeguraModel> ObterEntregaSegura(int localOrderId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                if (orderIntegration == null)
                    throw new Exception("OrderIntegration não encontrado");

                var safeDeliveryResponse = (await _shippingIfoodService.GetSafeDelivery(await TokenIfood(), orderIntegration.ORIGINALID))
                                              .ContentToObject<SafeDeliveryResponse>();

                var entregaSegura = ShippingMapper.ToModel(safeDeliveryResponse);

                return entregaSegura;
            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns either the address currently stored locally (isEnderecoAnterior true) or the new
        /// address requested in a stored address-change event (false). The synchronous repository
        /// calls run inside Task.Run to fit the async signature.
        /// </summary>
        public async Task<EnderecoEntrega> ObterDadosEnderecoEntrega(int localOrderId, Boolean isEnderecoAnterior)
        {
            var enderecoEntrega = new EnderecoEntrega();

            try
            {
                enderecoEntrega = await Task.Run(() =>
                    {
                        var orderIntegration = _orderIntegrationRepositorio.Select(localOrderId);
                        if (orderIntegration == null)
                            throw new Exception("OrderIntegration não encontrado");

                        if (isEnderecoAnterior)
                        {
                            // Previous address path: integration id to shipping row to the local
                            // delivery record, through the shipping row's LOCALORDERID. The
                            // delivery record itself is not null-checked.
                            var orderShipping = _orderShippingRepositorio.SelectPorOrderIntegration(orderIntegration.ID);
                            if (orderShipping == null)
                                throw new Exception("OrderShipping não encontrado");

                            var deliveryEntity = _deliveryRepositorio.SelectPorPedido(orderShipping.LOCALORDERID);

                            // pais is always set to "BR" because the delivery entity supplies no
                            // country field.
                            enderecoEntrega = new EnderecoEntrega()
                            {
                                rua = deliveryEntity.ENDERECO,
                                numero = deliveryEntity.NUMERO,
                                complemento = deliveryEntity.COMPLEMENTO,
                                bairro = deliveryEntity.BAIRRO,
                                cidade = deliveryEntity.CIDADE,
                                cep = deliveryEntity.CEP,
                                estado = deliveryEntity.UF,
                                pais = "BR",
                                referencia = deliveryEntity.REFERENCIA
                            };
                        }
                        else
                        {
                            // Takes the first event for this integration with status
                            // DeliveryAddressChangeRequested; if several exist, which one is
                            // returned depends on the repository's ordering.
                            var orderIntegrationEvent = _orderIntegrationEventsRepositorio
                                                            .SelectFirstOrDeFault(x => x.ORDERINTEGRATIONID.Equals(orderIntegration.ID) &&
                                                                                      x.STATUSORDER == StatusOrderIntegration.DeliveryAddressChangeRequested);

                            if (orderIntegrationEvent == null)
                                throw new Exception("orderIntegrationEvent não encontrado");

                            // The event's stored DETAILS text is deserialized into
                            // DeliveryAddressChange, and only its address part is mapped back to
                            // EnderecoEntrega.
                            var deliveryAddressChange = orderIntegrationEvent.DETAILS
                                                            .DeserializeToObject<DeliveryAddressChange>();

                            enderecoEntrega = ShippingMapper.ToEnderecoEntrega(deliveryAddressChange.address);
                        }

                        return enderecoEntrega;

                    });

            }
            catch (Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }

            // Holds the address produced inside Task.Run; an exception there is logged and
            // rethrown, so this line is reached only on success.
            return enderecoEntrega;
        }
    }
}
