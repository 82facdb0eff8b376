/*
 * Converts an external order-details response into a local PedidoModel, stores it as an
 * OrderIntegration record, and then moves that record's status as later provider events arrive.
 * ConverterPedidoIfoodEmPedidoConsumer builds the model and calls the consumer data service to
 * resolve local ids for the customer, address, payment methods and items. CriarPedido takes the
 * external response and that model and inserts one OrderIntegration carrying fault items, a first
 * Pending event and JSON snapshots of both. The event methods find that record by its ORIGINALID,
 * so CriarPedido must run first; if they find nothing they log an alert and return null, and the
 * tracking and address methods return 0. All methods share the repositories created once in the
 * constructor, and the ones wrapped in try log the exception and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using OrderDetailsResponse = DeliveryIntegration.Domain.Models.Responses.OrderDetailsResponse;
using NewEventsResponse = DeliveryIntegration.Domain.Models.Responses.NewEventsResponse;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Holds no state of its own beyond the injected consumer data service and four repositories,
    /// so each call reads and writes the database through them and returns.
    /// </summary>
    public class OrderDataService : ServiceBase, IOrderDataService
    {
        /// <summary>
        /// Resolves provider data to local ids: customers, customer addresses, payment methods and
        /// item mappings.
        /// </summary>
        private readonly IConsumerDataService _consumerDataService;
        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        private readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio;
        private readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        private readonly IOrderShippingRepositorio _orderShippingRepositorio;
        /// <summary>
        /// The factory is called once per service instance, so every method in this class works
        /// through the same four repository objects.
        /// </summary>
        public OrderDataService(ILogger logger, IDHRepositoryFactory repFactory, IConsumerDataService consumerDataService)
            : base(logger)
        {
            _consumerDataService = consumerDataService;
            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            _orderIntegrationLocalLinkRepositorio = repFactory.CreateOrderIntegrationLocalLinkRepositorio();
            _orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
            _orderShippingRepositorio = repFactory.CreateOrderShippingRepositorio();
        }
        /// <summary>
        /// Builds the model one section at a time. Required sections (merchant, payments and its
        /// methods, items, total, and the delivery block for DELIVERY orders) are read without null
        /// checks, so a missing one throws inside the try and is logged with the full JSON.
        /// </summary>
        public PedidoModel ConverterPedidoIfoodEmPedidoConsumer(OrderDetailsResponse orderDetails, int providerId)
        {
            try
            {
                // ImportedAt takes the local clock, not the provider's time. CustomerObservations
                // starts empty and nothing later in this method fills it.
                PedidoModel pedido = new PedidoModel
                {
                    Origin = providerId,
                    ExternalId = orderDetails.id,
                    DisplayId = orderDetails.displayId,
                    CreatedAt = orderDetails.createdAt,
                    ImportedAt = DateTime.Now,
                    PreparationStartDateTime = orderDetails.preparationStartDateTime,
                    ExtraInfo = orderDetails.extraInfo,
                    CustomerObservations = ""
                };

                // These stay empty unless the order is DELIVERY. They feed the second customer
                // lookup further down, so a TAKEOUT or INDOOR customer is searched with empty
                // street values.
                string street = "";
                string streetNumber = "";

                // An orderType other than the three cases sets no section and leaves OrderType at
                // whatever the model defaults to.
                switch (orderDetails.orderType)
                {
                    case "DELIVERY":
                        // With no customer, customerId is null, but the address lookup below still
                        // runs with that null id. Its result decides whether the address counts as
                        // already known.
                        var customerId = orderDetails.customer == null ? null : _consumerDataService.PesquisaCliente(providerId, orderDetails.customer.id,
                            orderDetails.customer.documentNumber, orderDetails.customer.name,
                            orderDetails.delivery.deliveryAddress.streetName,
                            orderDetails.delivery.deliveryAddress.streetNumber.ToString());

                        // Returns a nullable local address id. HasValue becomes
                        // CustomerAddressAlreadyExists, so a null result marks the address as new.
                        var clienteEnderoIdArray = _consumerDataService.PesquisaClienteEndereco(customerId,
                            orderDetails.delivery.deliveryAddress.postalCode, orderDetails.delivery.deliveryAddress.streetName,
                            orderDetails.delivery.deliveryAddress.streetNumber,
                            orderDetails.delivery.deliveryAddress.complement);

                        street = orderDetails.delivery.deliveryAddress.streetName;
                        streetNumber = orderDetails.delivery.deliveryAddress.streetNumber;

                        pedido.OrderType = OrderType.Delivery;
                        // Copies the delivery block field by field. The coordinates are cast to
                        // decimal, so deliveryAddress.coordinates must be present or the cast
                        // throws.
                        pedido.DeliveryDetails = new Delivery
                        {
                            Mode = orderDetails.delivery.mode,
                            Description = orderDetails.delivery.description,
                            PickupCode = orderDetails.delivery.pickupCode,
                            DeliveredBy = orderDetails.delivery.deliveredBy,
                            DeliveryDateTime = orderDetails.delivery.deliveryDateTime,
                            DeliveryAddress = new DeliveryAddress
                            {
                                CustomerAddressAlreadyExists = clienteEnderoIdArray.HasValue,
                                CustomerAddressId = clienteEnderoIdArray,
                                Reference = orderDetails.delivery.deliveryAddress.reference,
                                Country = orderDetails.delivery.deliveryAddress.country,
                                StreetName = orderDetails.delivery.deliveryAddress.streetName,
                                StreetNumber = orderDetails.delivery.deliveryAddress.streetNumber,
                                City = orderDetails.delivery.deliveryAddress.city,
                                PostalCode = orderDetails.delivery.deliveryAddress.postalCode,
                                Coordinates = new Coordinates
                                {
                                    Latitude = (decimal)orderDetails.delivery.deliveryAddress.coordinates.latitude,
                                    Longitude = (decimal)orderDetails.delivery.deliveryAddress.coordinates.longitude
                                },
                                Neighborhood = orderDetails.delivery.deliveryAddress.neighborhood,
                                State = orderDetails.delivery.deliveryAddress.state,
                                Complement = orderDetails.delivery.deliveryAddress.complement
                            },
                            Observations = orderDetails.delivery.observations
                        };
                        break;

                    // Takeout orders read only the takeout block; the delivery block is not
                    // touched.
                    case "TAKEOUT":
                        pedido.OrderType = OrderType.Takeout;
                        pedido.Takeout = new Takeout
                        {
                            Mode = orderDetails.takeout.mode,
                            TakeoutDateTime = orderDetails.takeout.takeoutDateTime,
                            Observations = orderDetails.takeout.observations
                        };
                        break;

                    // Indoor orders read the indoor block, which carries the table.
                    case "INDOOR":
                        pedido.OrderType = OrderType.Indoor;
                        pedido.Indoor = new Indoor
                        {
                            Mode = orderDetails.indoor.mode,
                            DeliveryDateTime = orderDetails.indoor.deliveryDateTime,
                            Table = orderDetails.indoor.table,
                            Observations = orderDetails.indoor.observations
                        };
                        break;
                }

                // SCHEDULED requires the schedule block. IMMEDIATE clears Schedule, and any other
                // value leaves it as the model initialises it.
                switch (orderDetails.orderTiming)
                {
                    case "SCHEDULED":
                        pedido.Schedule = new Schedule
                        {
                            DeliveryDateTimeStart = orderDetails.schedule.deliveryDateTimeStart,
                            DeliveryDateTimeEnd = orderDetails.schedule.deliveryDateTimeEnd
                        };
                        break;

                    case "IMMEDIATE":
                        pedido.Schedule = null;
                        break;
                }

                // Merchant is required, and a null merchant block throws here.
                pedido.Merchant = new Merchant
                {
                    Id = orderDetails.merchant.id,
                    Name = orderDetails.merchant.name
                };

                // The customer is linked only when one is present and DeveVincularCliente agrees
                // for this order type and customer. PesquisaCliente runs a second time here, with
                // the street values captured from the DELIVERY branch.
                if (orderDetails.customer != null && this._consumerDataService.DeveVincularCliente(pedido.OrderType, orderDetails.customer.id, orderDetails.customer.documentNumber))
                {
                    pedido.Customer = new Customer
                    {
                        ExternalId = orderDetails.customer.id,
                        LocalId = _consumerDataService.PesquisaCliente(providerId, orderDetails.customer.id,
                            orderDetails.customer.documentNumber, orderDetails.customer.name, street, streetNumber),
                        Phone = orderDetails.customer.phone?.number,
                        Localizer = orderDetails.customer.phone?.localizer,
                        DocumentType = orderDetails.customer.documentType,
                        DocumentNumber = orderDetails.customer.documentNumber,
                        Name = orderDetails.customer.name,
                        OrdersCountOnMerchant = orderDetails.customer.ordersCountOnMerchant,
                        Segmentation = orderDetails.customer.segmentation
                    };
                }

                // Pending is cast to decimal. Methods starts empty and is filled by the loop
                // below.
                pedido.Payments = new Payments
                {
                    Methods = new List<Method>(),
                    Pending = (decimal)orderDetails.payments.pending,
                    Prepaid = orderDetails.payments.prepaid
                };

                foreach (var payment in orderDetails.payments.methods)
                {
                    // Takes the card brand first and falls back to the wallet name. With neither
                    // card nor wallet, bandeira is null; with only a wallet named W, it is W.
                    string bandeira = payment.card?.brand ?? payment.wallet?.name;

                    var method = new Method
                    {
                        Description = payment.method,
                        Prepaid = payment.prepaid,
                        Currency = payment.currency,
                        Type = payment.type,
                        Value = (decimal)payment.value,
                        Cash = new Cash { ChangeFor = (decimal?)payment.cash?.changeFor ?? null },
                        Card = new Card { Brand = bandeira }
                    };

                    // Maps the payment to a local method id. The online flag is true only when
                    // type is exactly "ONLINE", so a value like "OFFLINE" or a null type passes
                    // false.
                    method.LocalId = _consumerDataService.PesquisaMetodoPagamento(
                        payment.method,
                        bandeira,
                        payment.type == "ONLINE",
                        OrderOriginProvider.Ifood);

                    pedido.Payments.Methods.Add(method);
                }

                pedido.Items = new List<Item>();
                // One provider item can expand into several local items, because MapearItemIfood
                // returns a list that is appended whole.
                foreach (var itemRequest in orderDetails.items)
                {
                    List<Item> itemIntegracao = _consumerDataService.MapearItemIfood(itemRequest);
                    pedido.Items.AddRange(itemIntegracao);
                }

                pedido.Benefits = new List<Benefit>();
                // Benefits are optional and the list stays empty without them. Each benefit
                // present must have a non-null sponsorshipValues list, since it is iterated
                // directly.
                if (orderDetails.benefits != null)
                {
                    foreach (var benefit in orderDetails.benefits)
                    {
                        var b = new Benefit
                        {
                            TargetId = benefit.targetId,
                            Target = benefit.target,
                            SponsorshipValues = new List<SponsorshipValue>(),
                            Value = benefit.value
                        };

                        foreach (var sponsorship in benefit.sponsorshipValues)
                        {
                            b.SponsorshipValues.Add(new SponsorshipValue
                            {
                                Name = sponsorship.name,
                                Value = (decimal)sponsorship.value
                            });
                        }
                        pedido.Benefits.Add(b);
                    }
                }

                // Every total field is cast from the provider's number to decimal. A missing total
                // block throws here.
                pedido.Total = new Total
                {
                    Benefits = (decimal)orderDetails.total.benefits,
                    DeliveryFee = (decimal)orderDetails.total.deliveryFee,
                    OrderAmount = (decimal)orderDetails.total.orderAmount,
                    SubTotal = (decimal)orderDetails.total.subTotal,
                    AdditionalFees = (decimal)orderDetails.total.additionalFees
                };

                // The empty property pattern matches any non-null value, so Picking is set only
                // when the provider sent a picking block.
                if (orderDetails.picking is { })
                {
                    pedido.Picking = new Picking
                    {
                        Picker = orderDetails.picking.picker,
                        ReplacementOptions = orderDetails.picking.replacementOptions
                    };
                }

                // Without provider fees, AdditionalFees is left unassigned rather than set to an
                // empty list, so consumers of the model must allow null.
                if (orderDetails.additionalFees is { })
                {
                    pedido.AdditionalFees = new List<AdditionalFee>();
                    foreach (var fee in orderDetails.additionalFees)
                    {                        
                        pedido.AdditionalFees.Add(new AdditionalFee
                        {
                            Type = fee.type,
                            Value = (decimal)fee.value
                        });
                    }
                }

                return pedido;
            }
            catch (Exception ex)
            {
                // Logs the serialized provider payload together with the message. The bare throw
                // rethrows the same exception with its original stack trace.
                _logger?.WriteError("Json original: " + orderDetails.SerializeToString(false) + " - Erro: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Assembles the whole OrderIntegration, with its fault items, first event and JSON
        /// snapshot, before the single Insert. Child rows copy orderIntegration.ID at the moment
        /// they are built, and the returned value is read from ID after Insert has run.
        /// </summary>
        public int? CriarPedido(OrderDetailsResponse pedidoIfood, PedidoModel pedidoConsumer, CriarPedidoParam param)
        {
            int? result;
            try
            {
                // Every new record starts Pending and not integrated. Only the confirmation paths
                // further down flip ISINTEGRATED.
                OrderIntegration orderIntegration = new OrderIntegration
                {
                    ORIGINALID = pedidoIfood.id,
                    PROVIDERORIGIN = param.ProviderID,
                    INTEGRATIONEVENTID = param.EventID,
                    STATUSORDER = StatusOrderIntegration.Pending,
                    ISINTEGRATED = false,
                    ISIMPORTED = pedidoIfood.salesChannel == "POS" ? true : false, //Quando circuito porta o POS local
                    INSERTEDAT = DateTime.Now,
                    ISSHIPPABLE = pedidoIfood.delivery?.deliveredBy != "IFOOD"
                };

                // Merchant and display ids are copied only when non-empty, otherwise the entity
                // keeps its own defaults.
                if (pedidoIfood.merchant != null && !String.IsNullOrEmpty(pedidoIfood.merchant.id))
                    orderIntegration.MERCHANTID = pedidoIfood.merchant.id;

                if (!String.IsNullOrEmpty(pedidoIfood.displayId))
                    orderIntegration.DISPLAYID = pedidoIfood.displayId;

                // Each item or sub-item whose local mapping failed (LocalId null) becomes one
                // fault row. Sub-items are checked even when their parent matched, so one order
                // can produce several rows.
                foreach (var item in pedidoConsumer.Items)
                {
                    if (item.LocalId == null)
                    {
                        orderIntegration.FAULTITEMS.Add(new OrderIntegrationFaultItem
                        {
                            ORDERINTEGRATIONID = orderIntegration.ID,
                            INTEGRATIONITEMID = item.ExternalId,
                            INTEGRATIONTOPITEMID = "",
                            LOCALREFERENCEID = item.LocalId?.ToString(),
                            NAME = item.Name,
                            QUANTITY = item.Quantity,
                            PRICE = item.ItemPrice,
                            FAULTDETAILS = item.Observations,
                            REVIEWED = false,
                            INSERTEDAT = DateTime.Now
                        });
                    }

                    foreach (var subItem in item.SubItens)
                    {
                        if (subItem.LocalId == null)
                            orderIntegration.FAULTITEMS.Add(new OrderIntegrationFaultItem
                            {
                                ORDERINTEGRATIONID = orderIntegration.ID,
                                INTEGRATIONITEMID = subItem.ExternalId,
                                INTEGRATIONTOPITEMID = item.LocalId.HasValue ? item.ExternalId : "",
                                LOCALREFERENCEID = subItem.LocalId?.ToString(),
                                NAME = subItem.Name,
                                QUANTITY = subItem.Quantity,
                                PRICE = subItem.ItemPrice,
                                FAULTDETAILS = subItem.Observations,
                                REVIEWED = false,
                                INSERTEDAT = DateTime.Now
                            });
                    }
                }

                // A single unmatched item or sub-item marks the whole order PendingReview.
                orderIntegration.STATUSITEMS = orderIntegration.FAULTITEMS.Count > 0 ? StatusItemsOrderIntegration.PendingReview : StatusItemsOrderIntegration.AllIntegrated;
                // Seeds the event history with the event that created the order, with status
                // Pending and empty details.
                orderIntegration.EVENTS.Add(new OrderIntegrationEvents
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORDEREVENTID = param.EventID,
                    STATUSORDER = StatusOrderIntegration.Pending,
                    DETAILS = "", //ainda não existe aqui
                    INSERTEDAT = DateTime.Now
                });

                // Keeps both the raw provider payload and the converted model as JSON, so both can
                // be inspected later from the stored record.
                orderIntegration.JSON = new OrderIntegrationJson
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORIGINALJSON = pedidoIfood.SerializeToString(false),
                    PROCESSEDJSON = pedidoConsumer.SerializeToString(false),
                    INSERTEDAT = DateTime.Now
                };

                // The fault items, event and JSON are only attached to the entity's collections;
                // this is the one repository call made for all of them.
                this._orderIntegrationRepositorio.Insert(orderIntegration);

                result = orderIntegration.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Applies a local status change to a record found by its integration id. Unlike the event
        /// methods, a missing record throws, and the exception is logged and rethrown. It returns
        /// true whenever it completes.
        /// </summary>
        public bool AtualizarStatus(int orderIntegrationID, OrderStatusChangeParam param)
        {
            bool result;
            try
            {
                OrderIntegration order = _orderIntegrationRepositorio.Select(orderIntegrationID);
                if (order is null)
                {
                    throw new Exception(string.Format("Pedido integrado não localizado: {0}.", orderIntegrationID));
                }

                //Se concluiu importação, libera para receber comando de status
                if (param.Status == StatusOrderIntegration.Confirmed)
                {
                    order.ISINTEGRATED = true;
                    order.STATUSORDER = StatusOrderIntegration.Confirmed;
                    _orderIntegrationRepositorio.Update(order);

                    // A local link row is written only when a local order id is supplied.
                    if (param.LocalOrderId is { })
                    {
                        var orderLocalLink = new OrderIntegrationLocalLink
                        {
                            ORDERINTEGRATIONID = order.ID,
                            LOCALORDERID = param.LocalOrderId.Value,
                            LOCALUSERID = param.LocalUserId,
                            MACHINEHARDWAREID = param.Machine,
                            INSERTEDAT = DateTime.Now
                        };

                        this._orderIntegrationLocalLinkRepositorio.Insert(orderLocalLink);
                    }

                    //Ja deixa com ID do pedido local
                    var orderShipping = _orderShippingRepositorio.SelectFirstOrDeFault(x => x.EXTERNALID == order.ORIGINALID);
                    // This lookup matches on EXTERNALID alone. The shipping row, when one exists,
                    // gets the integration id, which the cancellation path later uses to find it.
                    if (orderShipping is { })
                    {
                        orderShipping.ORDERINTEGRATIONID = order.ID;
                        _orderShippingRepositorio.Update(orderShipping);
                    }
                }
                else
                {
                    // Only these four statuses are applied. Any other value leaves STATUSORDER
                    // unchanged, but UPDATEDAT is still stamped and the record saved.
                    switch (param.Status)
                    {
                        case StatusOrderIntegration.Dispatched: order.STATUSORDER = StatusOrderIntegration.Dispatched; break;
                        case StatusOrderIntegration.Concluded: order.STATUSORDER = StatusOrderIntegration.Concluded; break;
                        case StatusOrderIntegration.Cancelled: order.STATUSORDER = StatusOrderIntegration.Cancelled; break;
                        case StatusOrderIntegration.CancellationRequested: order.STATUSORDER = StatusOrderIntegration.CancellationRequested; break;
                    }

                    order.UPDATEDAT = DateTime.Now;
                    _orderIntegrationRepositorio.Update(order);
                }
                result = true;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Builds an event row stamped with the current time and empty details. Callers insert it
        /// themselves and may set DETAILS first.
        /// </summary>
        private OrderIntegrationEvents CriarEventoInternal(int orderID, string eventID, StatusOrderIntegration status)
        {
            return new OrderIntegrationEvents
            {
                ORDERINTEGRATIONID = orderID,
                ORDEREVENTID = eventID,
                STATUSORDER = status,
                DETAILS = "",
                INSERTEDAT = DateTime.Now
            };
        }

        /// <summary>
        /// Always records a Confirmed event for the order. The status itself changes here only for
        /// imported orders that have a live shipping row; other orders are confirmed through
        /// AtualizarStatus.
        /// </summary>
        public int? CriarEventoConfirmacao(string originalID, string eventID)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }

                var eventInsert = CriarEventoInternal(order.ID, eventID, StatusOrderIntegration.Confirmed);
                this._orderIntegrationEventsRepositorio.Insert(eventInsert);

                if (order.ISIMPORTED) //se for POS inverte logica e coloca direto em preparo
                {
                    // Only shipping rows not yet soft-deleted qualify, unlike the lookup in
                    // AtualizarStatus.
                    var orderShipping = this._orderShippingRepositorio.SelectFirstOrDeFault(
                        x => x.EXTERNALID == originalID && x.DELETEDAT == null);
                    if (orderShipping is { })
                    {
                        orderShipping.ORDERINTEGRATIONID = order.ID;
                        _orderShippingRepositorio.Update(orderShipping);

                        if (order.STATUSORDER == StatusOrderIntegration.Pending) //pode chegar antes o evento de confirmação.
                        {
                            // Promotes only from Pending, so a record that AtualizarStatus already
                            // confirmed, or moved further, keeps its status.
                            order.ISINTEGRATED = true;
                            order.STATUSORDER = StatusOrderIntegration.Confirmed;
                            order.UPDATEDAT = DateTime.Now;
                            this._orderIntegrationRepositorio.Update(order);
                        }
                    }
                }

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Records an event with the caller's status and leaves the order's own status unchanged.
        /// </summary>
        public int? CriarEventoGeral(string originalID, string eventID, StatusOrderIntegration status)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }
                var eventInsert = CriarEventoInternal(order.ID, eventID, status);
                this._orderIntegrationEventsRepositorio.Insert(eventInsert);

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Sets Concluded from any current status, cancelled included, then logs the matching
        /// event.
        /// </summary>
        public int? CriarEventoConclusao(string originalID, string eventID)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }

                order.STATUSORDER = StatusOrderIntegration.Concluded;
                order.UPDATEDAT = DateTime.Now;
                this._orderIntegrationRepositorio.Update(order);

                var eventInsert = CriarEventoInternal(order.ID, eventID, StatusOrderIntegration.Concluded);
                this._orderIntegrationEventsRepositorio.Insert(eventInsert);

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Marks a cancellation request, then logs a CancellationRequested event.
        /// </summary>
        public int? CriarEventoSolicitacaoCancelamento(string originalID, string eventID)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }

                // Keeps ConsumerCancellationRequested if it is already set. Example: an order
                // already ConsumerCancellationRequested stays so, while a Confirmed order becomes
                // CancellationRequested. The event logged below is CancellationRequested in both
                // cases.
                if (order.STATUSORDER != StatusOrderIntegration.ConsumerCancellationRequested &&
                    order.STATUSORDER != StatusOrderIntegration.CancellationRequested)
                {
                    order.STATUSORDER = StatusOrderIntegration.CancellationRequested;
                }
                
                // UPDATEDAT is stamped and the record saved even when the status was kept.
                order.UPDATEDAT = DateTime.Now;
                this._orderIntegrationRepositorio.Update(order);

                var eventInsert = CriarEventoInternal(order.ID, eventID, StatusOrderIntegration.CancellationRequested);
                this._orderIntegrationEventsRepositorio.Insert(eventInsert);

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Sets Cancelled and ISCANCELED from any current status. The provider's details go on the
        /// event, and null details keep the helper's empty string.
        /// </summary>
        public int? CriarEventoCancelado(string originalID, string eventID, string details)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }

                order.STATUSORDER = StatusOrderIntegration.Cancelled;
                order.UPDATEDAT = DateTime.Now;
                order.ISCANCELED = true;
                this._orderIntegrationRepositorio.Update(order);

                var eventInsert = CriarEventoInternal(order.ID, eventID, StatusOrderIntegration.Cancelled);
                eventInsert.DETAILS = details ?? eventInsert.DETAILS;

                this._orderIntegrationEventsRepositorio.Insert(eventInsert);
                // For imported orders the shipping row is soft-deleted through DELETEDAT. It is
                // found by ORDERINTEGRATIONID, so only a row already linked by a confirmation path
                // can match.
                if (order.ISIMPORTED)
                {
                    var orderShipping = this._orderShippingRepositorio.SelectFirstOrDeFault(
                        x => x.ORDERINTEGRATIONID == order.ID);
                    if (orderShipping is { })
                    {
                        orderShipping.DELETEDAT = DateTime.Now;
                        _orderShippingRepositorio.Update(orderShipping);
                    }
                }

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Has no try block: repository errors reach the caller unlogged, and an unknown order
        /// returns 0 with no alert.
        /// </summary>
        public int CriarEventoTracking(NewEventsResponse evento, StatusOrderIntegration status, bool isUpdateOrderStatus)
        {
            var orderIntegration = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == evento.orderId);
            if (orderIntegration != null)
            {
                string details = String.Empty;
                
                // details ends up as the JSON serialization of metadata whenever metadata is
                // non-null. With null metadata it stays an empty string.
                if (evento.metadata is JsonElement jsonElement && jsonElement.ValueKind != JsonValueKind.Null)
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }
                else if (evento.metadata is string && !String.IsNullOrEmpty((string)evento.metadata))
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }
                else if (evento.metadata != null)
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }

                // The status change is optional. Cancelled also sets ISCANCELED, and ReadyToPickup
                // sets ISSHIPPABLE, which CriarPedido may have left false.
                if (isUpdateOrderStatus)
                {
                    orderIntegration.STATUSORDER = status;
                    orderIntegration.UPDATEDAT = DateTime.Now;
                    if (status == StatusOrderIntegration.Cancelled)
                    {
                        orderIntegration.ISCANCELED = true;
                    }

                    if (status == StatusOrderIntegration.ReadyToPickup)
                    {
                        orderIntegration.ISSHIPPABLE = true;
                    }

                    this._orderIntegrationRepositorio.Update(orderIntegration);
                }

                // The event row is written whether or not the order's status was updated.
                this._orderIntegrationEventsRepositorio.Insert(new OrderIntegrationEvents
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORDEREVENTID = evento.id,
                    STATUSORDER = status,
                    DETAILS = details,
                    INSERTEDAT = DateTime.Now
                });

                return orderIntegration.ID;
            }
            return 0;
        }

        /// <summary>
        /// Always overwrites the order's status with the caller's value, with no optional flag. The
        /// event is timestamped with the provider's createdAt rather than the local clock.
        /// </summary>
        public int CriarEventoAlteracaoEndereco(NewEventsResponse evento, StatusOrderIntegration status)
        {
            var orderIntegration = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == evento.orderId);
            if (orderIntegration != null)
            {
                string details = String.Empty;

                if (evento.metadata is JsonElement jsonElement && jsonElement.ValueKind != JsonValueKind.Null)
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }
                else if (evento.metadata is string && !String.IsNullOrEmpty((string)evento.metadata))
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }
                else if (evento.metadata != null)
                {
                    details = JsonSerializer.Serialize(evento.metadata);
                }

                orderIntegration.STATUSORDER = status;
                orderIntegration.UPDATEDAT = DateTime.Now;
                this._orderIntegrationRepositorio.Update(orderIntegration);

                this._orderIntegrationEventsRepositorio.Insert(new OrderIntegrationEvents
                {
                    ORDERINTEGRATIONID = orderIntegration.ID,
                    ORDEREVENTID = evento.id,
                    STATUSORDER = status,
                    DETAILS = details,
                    INSERTEDAT = evento.createdAt
                });

                return orderIntegration.ID;
            }

            return 0;
        }

        /// <summary>
        /// Sets PreparationStarted from any current status, then records the matching event with
        /// empty details.
        /// </summary>
        public int? CriarEventoPreparoPedidoIniciado(string originalID, string eventID)
        {
            int? result = null;
            try
            {
                OrderIntegration order = this._orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ORIGINALID == originalID);
                if (order is null)
                {
                    _logger?.WriteAlert(String.Format("Order ID não localizado: {0}", originalID));
                    return result;
                }

                order.STATUSORDER = StatusOrderIntegration.PreparationStarted;
                order.UPDATEDAT = DateTime.Now;
                this._orderIntegrationRepositorio.Update(order);

                var eventInsert = CriarEventoInternal(order.ID, eventID, StatusOrderIntegration.PreparationStarted);
                this._orderIntegrationEventsRepositorio.Insert(eventInsert);

                result = order.ID;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
            return result;
        }
    }
}
