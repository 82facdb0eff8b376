/*
 * Builds the OpenDelivery-format detail of an order held locally and linked to an integration
 * record. GetOrderDetail finds the integration order by provider and original ID. GetOrderInternal
 * then loads the local order and its optional delivery row and fills in the header, items, fees,
 * discounts, totals, payments, customer and one block that depends on the order type (delivery,
 * takeout or indoor). Each item's complements and children, including the children's complements,
 * become one flat option list, and an index runs across the whole order. Payments map local
 * payment-form codes to OpenDelivery methods and card operators to brands. The repositories come
 * from a factory in the constructor, and the shown methods only read from them.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using EnumsConsumer = DeliveryIntegration.Domain.EnumsConsumer;
using CALVONO.Common.Extensions;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DeliveryIntegration.Service.ConsumerService
{
    /// <summary>
    /// Serviço para obtenção dos dados de um pedido para envio para o módulo do OpenDelivery
    /// </summary>
    public class OpenDeliveryDataService : ServiceBase, IOpenDeliveryDataService
    {
        #region Atributos
        /// <summary>
        /// The factory creates these repositories once, in the constructor, and every mapping
        /// method shares them; the code here only calls Select, Search and the per-order selection
        /// methods on them.
        /// </summary>
        protected readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        protected readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        protected readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio;
        private readonly IClienteIntegracaoRepositorio _clienteIntegracaoRepositorio;
        private readonly IContatoRepositorio _contatoRepositorio;
        private readonly IFormaPagamentoRepositorio _formaPagamentoRepositorio;
        private readonly IEnderecoRepositorio _enderecoRepositorio;
        private readonly IProdutoRepositorio _produtoRepositorio;
        private readonly IProdutoDetalheRepositorio _produtoDetalheRepositorio;
        private readonly IOperadoraCartaoRepositorio _operadoraCartaoRepositorio;
        protected readonly IDeliveryHubProviderRepositorio _deliveryHubProviderRepositorio;
        private readonly IDeliveryRepositorio _deliveryRepositorio;
        private readonly IPagamentoRepositorio _pagamentoRepositorio;
        private readonly IPedidosRepositorio _pedidosRepositorio;
        private readonly IPedidoItemRepositorio _pedidoItemRepositorio;
        private readonly IUnidadeComercializacaoRepositorio _unidadeComercializacaoRepositorio;
        #endregion

        #region Construtor
        /// <summary>
        /// The logger goes to the base class, which exposes it as the _logger used in
        /// GetOrderDetail; each repository field is set from its own factory method.
        /// </summary>
        public OpenDeliveryDataService(ILogger logger, IDHRepositoryFactory repFactory) : base(logger)
        {
            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            _orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
            _orderIntegrationLocalLinkRepositorio = repFactory.CreateOrderIntegrationLocalLinkRepositorio();
            _clienteIntegracaoRepositorio = repFactory.CreateClienteIntegracaoRepositorio();
            _contatoRepositorio = repFactory.CreateContatoRepositorio();
            _formaPagamentoRepositorio = repFactory.CreateFormaPagamentoRepositorio();
            _enderecoRepositorio = repFactory.CreateEnderecoRepositorio();
            _produtoRepositorio = repFactory.CreateProdutoRepositorio();
            _produtoDetalheRepositorio = repFactory.CreateProdutoDetalheRepositorio();
            _operadoraCartaoRepositorio = repFactory.CreateOperadoraCartaoRepositorio();
            _deliveryHubProviderRepositorio = repFactory.CreateDeliveryHubProviderRepositorio();
            _deliveryRepositorio = repFactory.CreateDeliveryRepositorio();
            _pagamentoRepositorio = repFactory.CreatePagamentoRepositorio();
            _pedidosRepositorio = repFactory.CreatePedidosRepositorio();
            _pedidoItemRepositorio = repFactory.CreatePedidoItemRepositorio();
            _unidadeComercializacaoRepositorio = repFactory.CreateUnidadeComercializacaoRepositorio();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Maps one root order item by chaining three lookups: product detail, then product, then
        /// commercial unit. It calls .Value on CODIGOPRODUTODETALHE, CODIGOUNIDADECOMERCIAL,
        /// QUANTIDADE and VALORUNITARIO, so each must be non-null or an InvalidOperationException
        /// reaches GetOrderDetail's catch.
        /// </summary>
        private OrderItem GetOrderItem(ITENSPEDIDO item)
        {
            // A null complement or child value counts as zero; for example, a complement value of
            // 2.50 and a null child value give an OptionsPrice of 2.50.
            var additionalPrice = (item.VALORCOMPLEMENTO ?? 0) + (item.VALORFILHO ?? 0);

            var itemProdutoDetalhe = _produtoDetalheRepositorio.Select(item.CODIGOPRODUTODETALHE.Value);
            var product = _produtoRepositorio.Select(itemProdutoDetalhe.CODIGOPRODUTO);
            var unidadeComercializacao = _unidadeComercializacaoRepositorio.Select((int)product.CODIGOUNIDADECOMERCIAL.Value);

            # region Item Id
            // The item Id sent out is the serialized info object, not the plain code; it holds the
            // item code, parent code, type and source description, and the source is null when
            // PEDIDOORIGEM is null.
            var itemInfo = new ConsumerItemInfo { ItemID = item.CODIGO, Type = "Product", ParentItemID = item.CODIGOPAI, ItemSource = item.PEDIDOORIGEM?.DESCRICAO };
            var itemInfoSerialized = itemInfo.SerializeToString(true);
            #endregion

            // Options starts empty and Index is left unset here; GetItems assigns the index and
            // appends the options. A null VALORITEM or VALORTOTAL becomes a price of 0.
            var data = new OrderItem
            {
                Id = itemInfoSerialized,
                Name = item.NOMEPRODUTO,
                ExternalCode = item.CODIGOPRODUTODETALHE.ToString(),
                Unit = unidadeComercializacao.SIGLA.ToUpper(),
                Ean = itemProdutoDetalhe.CODIGOBARRA,
                Quantity = item.QUANTIDADE.Value,
                UnitPrice = new PriceCurrency(item.VALORUNITARIO.Value),
                ScalePriceApplied = false,
                OptionsPrice = new PriceCurrency(additionalPrice),
                SubtotalPrice = new PriceCurrency(item.VALORITEM.GetValueOrDefault()),
                TotalPrice = new PriceCurrency(item.VALORTOTAL.GetValueOrDefault()),
                SpecialInstructions = item.DETALHES,
                Options = new List<OrderItemOption>()
            };

            return data;
        }

        /// <summary>
        /// Does the same three lookups as GetOrderItem, but the result has no options price, no
        /// scale-price flag and no nested options. An item with type code 2 is tagged "Complement"
        /// instead of "Product" in its serialized Id.
        /// </summary>
        private OrderItemOption GetOrderItemOption(ITENSPEDIDO item)
        {
            var itemProdutoDetalhe = _produtoDetalheRepositorio.Select(item.CODIGOPRODUTODETALHE.Value);
            var product = _produtoRepositorio.Select(itemProdutoDetalhe.CODIGOPRODUTO);
            var unidadeComercializacao = _unidadeComercializacaoRepositorio.Select((int)product.CODIGOUNIDADECOMERCIAL.Value);

            # region Item Id
            var optionInfo = new ConsumerItemInfo { ItemID = item.CODIGO, Type = "Product", ParentItemID = item.CODIGOPAI, ItemSource = item.PEDIDOORIGEM?.DESCRICAO };
            if (item.CODIGOITEMPEDIDOTIPO.GetValueOrDefault() == 2) // 1 = Produto, 2 = Caracteristica
            {
                optionInfo.Type = "Complement";
            }

            var optionInfoSerialized = optionInfo.SerializeToString(true);
            #endregion

            var data = new OrderItemOption
            {
                Id = optionInfoSerialized,
                Name = item.NOMEPRODUTO,
                ExternalCode = item.CODIGOPRODUTODETALHE.ToString(),
                Unit = unidadeComercializacao.SIGLA.ToUpper(),
                Ean = itemProdutoDetalhe.CODIGOBARRA,
                Quantity = item.QUANTIDADE.Value,
                UnitPrice = new PriceCurrency(item.VALORUNITARIO.Value),
                SubtotalPrice = new PriceCurrency(item.VALORITEM.GetValueOrDefault()),
                TotalPrice = new PriceCurrency(item.VALORTOTAL.GetValueOrDefault()),
                SpecialInstructions = item.DETALHES
            };

            return data;
        }

        /// <summary>
        /// Walks the order's root items in the order the repository returns them. For each root it
        /// collects options in this order: the root's complements, then each child followed by that
        /// child's own complements. index counts the roots from 0. optionIndex is never reset, so
        /// it keeps counting across the whole order.
        /// </summary>
        private List<OrderItem> GetItems(int localOrderId)
        {
            var items = new List<OrderItem>();
            var index = 0;
            var optionIndex = 0;

            // Example: root A has two complements, and root B has one child that has one
            // complement. A gets Index 0 with options 0 and 1; B gets Index 1 with options 2
            // (child) and 3 (the child's complement).
            foreach (var itemPedido in _pedidoItemRepositorio.SelecionarRaizPorPedido(localOrderId))
            {
                var item = GetOrderItem(itemPedido);
                item.Index = index++;
                
                var options = new List<OrderItemOption>();

                // Complementos
                var itensComplemento = _pedidoItemRepositorio.SelecionarComplementos(itemPedido.CODIGO);
                foreach (var itemCompl in itensComplemento)
                {
                    var optionC = GetOrderItemOption(itemCompl);
                    optionC.Index = optionIndex++;
                    options.Add(optionC);
                }

                // Filhos
                var itensFilhos = _pedidoItemRepositorio.SelecionarFilhos(itemPedido.CODIGO);
                foreach (var itemFilho in itensFilhos)
                {
                    var optionFilho = GetOrderItemOption(itemFilho);
                    optionFilho.Index = optionIndex++;
                    options.Add(optionFilho);

                    var itensComplementoFilho = _pedidoItemRepositorio.SelecionarComplementos(itemFilho.CODIGO);
                    foreach (var itemCompl in itensComplementoFilho)
                    {
                        var optionC = GetOrderItemOption(itemCompl);
                        optionC.Index = optionIndex++;
                        options.Add(optionC);
                    }
                }

                // When the root has no complements or children, the item keeps the empty list
                // created in GetOrderItem rather than a null.
                if (options.Any())
                {
                    item.Options.AddRange(options);
                }

                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Each fee is added only when its value is strictly positive, so zero or negative values
        /// add nothing. Delivery comes before service, and the merchant receives both. Example:
        /// 5.00 and 0 give a single "TaxaEntrega" fee of 5.00.
        /// </summary>
        private List<Fee> GetFees(decimal deliveryFee, decimal serviceFee)
        {
            var fees = new List<Fee>();

            // Taxa de entrega
            if (deliveryFee > 0)
            {
                var fee = new Fee
                {
                    Name = "TaxaEntrega",
                    Type = FeeTypes.DeliveryFee,
                    ReceivedBy = FeeReceivedByTypes.Merchant,
                    Price = new PriceCurrency(deliveryFee)
                };
                fees.Add(fee);
            }

            // Taxa de Serviço
            if (serviceFee > 0)
            {
                var fee = new Fee
                {
                    Name = "TaxaServico",
                    Type = FeeTypes.ServiceFee,
                    ReceivedBy = FeeReceivedByTypes.Merchant,
                    Price = new PriceCurrency(serviceFee)
                };
                fees.Add(fee);
            }

            return fees;
        }

        /// <summary>
        /// Returns at most one cart-level discount, and only for a strictly positive value;
        /// otherwise the list is empty.
        /// </summary>
        private List<Discount> GetDiscounts(decimal discountValue)
        {
            var discounts = new List<Discount>();

            if (discountValue > 0)
            {
                var discount = new Discount
                {
                    Amount = new PriceCurrency(discountValue),
                    Target = DiscountTargets.Cart,
                };
                discounts.Add(discount);
            }

            return discounts;
        }

        /// <summary>
        /// Returns a pair of (OpenDelivery method, extra info text). A null code gives (Other,
        /// "N/D"). Codes that map to a specific method return it with empty info. Codes mapped to
        /// Other, or not matched by the switch, fall through to a lookup of the payment-form
        /// description.
        /// </summary>
        private KeyValuePair<string, string> GetPaymentMethod(int? codFormaPagamento)
        {
            var defaultReturn = new KeyValuePair<string, string>(PaymentMethds.Other, "N/D");
            string paymentMethod = null;

            if (!codFormaPagamento.HasValue)
            {
                return defaultReturn;
            }

            switch ((EnumsConsumer.FormasPagamento)((short)codFormaPagamento.Value))
            {
                case EnumsConsumer.FormasPagamento.Dinheiro:
                    paymentMethod = PaymentMethds.Cash;
                    break;
                case EnumsConsumer.FormasPagamento.Deposito:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.CartaoCredito:
                    paymentMethod = PaymentMethds.Credit;
                    break;
                case EnumsConsumer.FormasPagamento.CartaoDebito:
                    paymentMethod = PaymentMethds.Debit;
                    break;
                case EnumsConsumer.FormasPagamento.ChequeOnLine:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.ValeAlimentacao:
                    paymentMethod = PaymentMethds.FoodVoucher;
                    break;
                case EnumsConsumer.FormasPagamento.ValeRefeicao:
                    paymentMethod = PaymentMethds.MealVoucher;
                    break;
                case EnumsConsumer.FormasPagamento.FPCartaoCredito:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.FPCartaoDebito:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.ValeAbastecimento:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.ChequeOffline:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.Boleto:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.PIX_QRCODE:
                    paymentMethod = PaymentMethds.Pix;
                    break;
                case EnumsConsumer.FormasPagamento.CartaoFidelidade:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.ValorOnlinePayment:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.GoodCardPaySC:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.CashDisplacement:
                    paymentMethod = PaymentMethds.Other;
                    break;
                case EnumsConsumer.FormasPagamento.OutrasFormasPag:
                    paymentMethod = PaymentMethds.Other;
                    break;
                default:
                    paymentMethod = null;
                    break;
            }

            // Example: Boleto maps to Other, so its stored description becomes the info, giving
            // (Other, description). A code the switch does not know gives (Other, description) as
            // well. If the payment form is not found, the result is (Other, "N/D"). CartaoCredito
            // returns (Credit, "") without any lookup.
            if (paymentMethod == null || paymentMethod == PaymentMethds.Other)
            {
                var fp = _formaPagamentoRepositorio.Select(codFormaPagamento.Value);
                if (fp == null)
                {
                    return defaultReturn;
                }
                return new KeyValuePair<string, string>(paymentMethod ?? PaymentMethds.Other, fp.DESCRICAO);
            }
            else
            {
                return new KeyValuePair<string, string>(paymentMethod, string.Empty);
            }
        }

        /// <summary>
        /// Brands apply only to credit, debit, credit-debit, meal-voucher and food-voucher methods;
        /// other methods get an empty pair and so no brand. For these methods, a missing operator
        /// code or an operator that is not found gives (Other, "N/D").
        /// </summary>
        private KeyValuePair<string, string> GetPaymentBrand(short? codOperadoraCartao, string paymentMethod)
        {
            var defaultReturn = new KeyValuePair<string, string>(string.Empty, string.Empty);

            if (!(new string[] { PaymentMethds.Credit, PaymentMethds.Debit, PaymentMethds.CreditDebit, PaymentMethds.MealVoucher, PaymentMethds.FoodVoucher }.Contains(paymentMethod)))
            {
                return defaultReturn;
            }

            defaultReturn = new KeyValuePair<string, string>(PaymentBrands.Other, "N/D");
            if (!codOperadoraCartao.HasValue)
            {
                return defaultReturn;
            }

            var operadora = _operadoraCartaoRepositorio.Select((int)codOperadoraCartao.Value);
            if (operadora == null)
            {
                return defaultReturn;
            }

            // The operator name is matched against the known brand list, ignoring case. A match
            // returns (brand, ""); no match returns (Other, operator name), so the name still
            // reaches MethodInfo.
            var brand = PaymentBrands.GetBrands().Where(r => r.Equals(operadora.NOME, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (brand == null)
            {
                defaultReturn = new KeyValuePair<string, string>(PaymentBrands.Other, operadora.NOME);
            }
            else
            {
                defaultReturn = new KeyValuePair<string, string>(brand, string.Empty);
            }

            return defaultReturn;
        }

        /// <summary>
        /// Turns every payment row of the order into a prepaid payment method in Brazilian reais
        /// and adds up the paid amounts. Each row must have a non-null VALOR. Pending is the order
        /// total minus the sum: a total of 100 with payments of 60 and 30 gives 10, and overpayment
        /// gives a negative value.
        /// </summary>
        private Payment GetPayment(int localOrderId, decimal totalValue)
        {
            var paymentData = new Payment
            {
                Methods = new List<PaymentMethod>()
            };

            decimal valorPago = 0;
            foreach (var item in _pagamentoRepositorio.SelecionarPorPedido(localOrderId))
            {
                valorPago += item.VALOR.Value;

                var paymentMethod = GetPaymentMethod(item.CODIGOFORMAPAGAMENTO);
                var paymentBrand = GetPaymentBrand(item.OPERADORACARTAO, paymentMethod.Key);

                var paymentMethodData = new PaymentMethod
                {
                    Value = item.VALOR.Value,
                    Currency = Currencies.BrasilianReal,
                    Type = PaymentTypes.Prepaid,
                    Method = paymentMethod.Key,
                    MethodInfo = paymentMethod.Value,
                    Brand = paymentBrand.Key
                };

                // Adds the brand's extra text to MethodInfo: after a " - " separator when
                // MethodInfo already has text, or on its own when it is empty. Example: a credit
                // payment whose operator is not a known brand ends with MethodInfo equal to the
                // operator name.
                if (paymentBrand.Value != string.Empty)
                {
                    if(paymentMethodData.MethodInfo != string.Empty)
                    {
                        paymentMethodData.MethodInfo += " - " + paymentBrand.Value;
                    }
                    else
                    {
                        paymentMethodData.MethodInfo = paymentBrand.Value;
                    }
                }

                // AuthorizationCode takes the card authorization number, and AcquirerDocument
                // holds the local payment row code as a string.
                paymentMethodData.Transaction = new PaymentTransaction 
                { 
                    AuthorizationCode = item.NUMEROAUTORIZACAOCARTAO,
                    AcquirerDocument = item.CODIGO.ToString()
                };

                paymentData.Methods.Add(paymentMethodData);
            }

            paymentData.Pending = totalValue - valorPago;
            return paymentData;
        }

        /// <summary>
        /// Builds the customer from the contact row, which must exist. For the phone it prefers the
        /// main number, then the mobile number, then the ND constant.
        /// </summary>
        private Customer GetCustomer(short providerID, int customerID)
        {
            var customerData = _contatoRepositorio.Select(customerID);
            var data = new Customer
            {
                Id = customerData.CODIGO.ToString(),
                Name = customerData.NOME,
                Phone = new PhoneInfo
                {
                    Number = customerData.FONEPRINCIPAL ?? customerData.FONECELULAR ?? Constantes.ND
                }
            };

            // The Id starts as the local contact code. It is replaced by the integration customer
            // code only when the provider exists and a non-deleted integration-client row for this
            // contact has an origin equal to the provider name, ignoring case.
            CLIENTEINTEGRACAO clienteIntegracao = null;
            var provider = _deliveryHubProviderRepositorio.Select((int)providerID);
            if (provider != null)
            {
                clienteIntegracao = _clienteIntegracaoRepositorio.Search(r => r.CODIGOCONTATO == customerID && r.DATADELETE == null && r.ORIGEM.Equals(provider.NAME, StringComparison.OrdinalIgnoreCase));
            }

            if (clienteIntegracao != null)
            {
                data.Id = clienteIntegracao.CODIGOINTEGRACAO;
            }

            return data;
        }

        /// <summary>
        /// Needs order.LOCALLINK and order.DELIVERYHUBPROVIDER to be loaded, because both are
        /// dereferenced without checks. The type defaults to Indoor, and only delivery type codes 1
        /// and 2 change it, so any other code or a missing delivery row stays Indoor.
        /// </summary>
        private OrderDetail GetOrderInternal(OrderIntegration order)
        {
            var localOrder = _pedidosRepositorio.Select(order.LOCALLINK.LOCALORDERID);
            var delivery = _deliveryRepositorio.SelectPorPedido(localOrder.CODIGO);

            var data = new OrderDetail
            {
                Id = order.ORIGINALID,
                Type = OrderTypes.Indoor,
                DisplayId = localOrder.CODIGO.ToString(),
                SourceAppId = localOrder.CODIGO.ToString(),
                SalesChannel = "DeliveryHub",
                VirtualBrand = order.DELIVERYHUBPROVIDER.NAME,
                LastEvent = OrderEvents.Created,
                OrderTiming = OrderTimings.Instant,
                SendPreparing = false,
                SendDelivered = false,
                SendPickedUp = false,
                SendTracking = false
            };

            // DisplayId precedence: SENHA first, then NUMERO when positive, else the local order
            // code. For example, with SENHA null, NUMERO 12 gives "12", while NUMERO 0 keeps the
            // code.
            if (localOrder.SENHA != null)
            {
                data.DisplayId = localOrder.SENHA.ToString();
            }
            else if (localOrder.NUMERO != null && localOrder.NUMERO > 0)
            {
                data.DisplayId = localOrder.NUMERO.ToString();
            }

            // Both timestamps start from the opening date. When a delivery row exists, the
            // preparation start is replaced if the row has one, and ExtraInfo is always replaced
            // by the delivery observation, even when that is null.
            data.CreatedAt = localOrder.DATAABERTURA.ToUniversalIso8601();
            data.PreparationStartDateTime = localOrder.DATAABERTURA.ToUniversalIso8601();
            data.ExtraInfo = localOrder.NOME;

            if (delivery != null)
            {
                if (delivery.CODIGOTIPOENTREGA == 1)
                {
                    data.Type = OrderTypes.Delivery;
                }
                else if (delivery.CODIGOTIPOENTREGA == 2)
                {
                    data.Type = OrderTypes.Takeout;
                }

                if (delivery.PREPAROINICIADOEM.HasValue)
                {
                    data.PreparationStartDateTime = delivery.PREPAROINICIADOEM.Value.ToUniversalIso8601();
                }

                data.ExtraInfo = delivery.OBSERVACAO;
            }

            // Merchant is never null; its Id and Name are filled only when the integration order
            // has a MERCHANTID.
            data.Merchant = new Merchant();
            if (order.MERCHANTID != null)
            {
                data.Merchant.Id = order.MERCHANTID;
                data.Merchant.Name = Constantes.ND;
            }

            data.Items = GetItems(localOrder.CODIGO);

            data.OtherFees = GetFees(localOrder.VALORENTREGA, localOrder.TOTALSERVICO.GetValueOrDefault());

            data.Discounts = GetDiscounts(localOrder.TOTALDESCONTO.GetValueOrDefault());

            // Valores totais cabeçalho
            var amountOrder = localOrder.VALORTOTALITENS.GetValueOrDefault();  // Soma dos valores dos itens
            // The header totals are copied from the stored order values, not recomputed from the
            // items, fees or payments. Example: delivery 5 and service 2 give OtherFees 7, while
            // OrderAmount is whatever VALORTOTAL holds.
            var amountOtherFees = localOrder.VALORENTREGA + localOrder.TOTALSERVICO.GetValueOrDefault();    // Taxa de Entrega + Taxa de serviço
            var amountDiscount = localOrder.TOTALDESCONTO.GetValueOrDefault();   // Total de descontos
            var amountTotal = localOrder.VALORTOTAL.GetValueOrDefault();        // O Total vindo do Consumer.

            data.Total = new OrderTotal
            {
                ItemsPrice = new PriceCurrency(amountOrder),
                OtherFees = new PriceCurrency(amountOtherFees),
                Discount = new PriceCurrency(amountDiscount),
                OrderAmount = new PriceCurrency(amountTotal)
            };

            // Pending is measured against the same VALORTOTAL that is used as OrderAmount, so the
            // two stay consistent.
            data.Payments = GetPayment(localOrder.CODIGO, localOrder.VALORTOTAL.GetValueOrDefault());

            // CODIGOCONTATOCLIENTE must be non-null. For delivery orders, this customer is built
            // and then replaced by the delivery contact just below.
            data.Customer = GetCustomer(order.PROVIDERORIGIN, localOrder.CODIGOCONTATOCLIENTE.Value);

            if (data.Type == OrderTypes.Delivery)
            {
                // The type can only be Delivery when a delivery row exists, so delivery is
                // non-null here; its CODIGOCONTATO must also be non-null.
                data.Customer = GetCustomer(order.PROVIDERORIGIN, delivery.CODIGOCONTATO.Value);

                // A missing estimated delivery date becomes default(DateTime) before it is
                // converted.
                data.Delivery = new Delivery
                {
                    DeliveredBy = DeliveredByTypes.Merchant,
                    EstimatedDeliveryDateTime = delivery.ENTREGAPREVISTAEM.GetValueOrDefault().ToUniversalIso8601()
                };

                if (delivery.ENTREGUEEM.HasValue)
                {
                    data.Delivery.DeliveryDateTime = delivery.ENTREGUEEM.Value.ToUniversalIso8601();
                }

                // Coordinates are sent as zero, and FormattedAddress is filled in right after from
                // the same fields.
                data.Delivery.DeliveryAddress = new Address
                {
                    Country = "BR",
                    State = delivery.UF,
                    City = delivery.CIDADE,
                    District = delivery.BAIRRO,
                    Street = delivery.ENDERECO,
                    Number = delivery.NUMERO,
                    Complement = delivery.COMPLEMENTO,
                    Reference = delivery.REFERENCIA,
                    PostalCode = delivery.CEP,
                    FormattedAddress = "",
                    Coordinates = new Coordinate
                    {
                        Latitude = 0,
                        Longitude = 0
                    }
                };

                // The address is formatted as street, number, optional complement, then "district
                // - city, state - Brazil", for example "Street X, 10, Apt 2, Center - City, SP -
                // Brazil"; an empty complement and its comma are left out.
                var formattedAddress = new StringBuilder();
                formattedAddress.Append(delivery.ENDERECO + ", " + delivery.NUMERO + ", ");
                if (!string.IsNullOrEmpty(delivery.COMPLEMENTO))
                {
                    formattedAddress.Append(delivery.COMPLEMENTO + ", ");
                }
                formattedAddress.Append(delivery.BAIRRO + " - " + delivery.CIDADE + ", " + delivery.UF + " - Brazil");
                data.Delivery.DeliveryAddress.FormattedAddress = formattedAddress.ToString();
            }
            else if (data.Type == OrderTypes.Takeout)
            {
                // Takeout is only set when a delivery row exists; a missing planned pickup time
                // becomes default(DateTime).
                data.Takeout = new Takeout
                {
                    Mode = TakeoutModes.Default,
                    TakeoutDateTime = delivery.RETIRADAPREVISTAEM.GetValueOrDefault().ToUniversalIso8601()
                };
            }
            else if (data.Type == OrderTypes.Indoor)
            {
                // Uses the same precedence as DisplayId: a SENHA makes it a tab, a positive NUMERO
                // makes it a place, and otherwise the mode stays Default.
                data.Indoor = new Indoor
                {
                    Mode = IndoorModes.Default,
                    IndoorDateTime = localOrder.DATAABERTURA.ToUniversalIso8601()
                };

                if (localOrder.SENHA != null)
                {
                    data.Indoor.Mode = IndoorModes.Tab;
                    data.Indoor.Tab = localOrder.SENHA.ToString();
                }
                else if (localOrder.NUMERO != null && localOrder.NUMERO > 0)
                {
                    data.Indoor.Mode = IndoorModes.Place;
                    data.Indoor.Place = localOrder.NUMERO.ToString();
                }
            }

            return data;
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// Retorna as informações detalhadas do pedido no formato do OpenDelivery
        /// </summary>
        public SingleResponse<OrderDetail> GetOrderDetail(short providerID, string originalID)
        {
            // Every failure, including the not-found case below and null-value or missing-row
            // errors inside the mapping, is caught here and returned in the response instead of
            // being thrown to the caller.
            try
            {
                // Localizar pedido da Integração (por ID Original)
                var orderData = _orderIntegrationRepositorio.SelectWithIncludesPorOriginalId(providerID, originalID);
                if (orderData == null)
                {
                    // Thrown only so that the catch below logs it and wraps it, with the provider
                    // and original ID in the message.
                    throw new KeyNotFoundException($"ProviderId: {providerID} - OriginalID: {originalID}");
                }

                return new SingleResponse<OrderDetail>(GetOrderInternal(orderData));
            }
            catch (Exception ex)
            {
                // The null-conditional call skips logging when no logger was given, and the error
                // response is still returned.
                _logger?.WriteException(ex);
                return new SingleResponse<OrderDetail>(ex, "Ocorreu um erro ao selecionar os detalhes do pedido.");
            }
        }
        #endregion
    }
}
