/*
 * Matches delivery-order data against local records and turns iFood order items into the local
 * Item tree. Customer lookups try three sources in turn: the provider's integration link, then the
 * document, then name and address. Along the way they re-point, replace or soft-delete links.
 * Address and payment lookups match stored rows, and payments fall back to an operator named
 * 'Outros' when the card brand is unknown. Items follow one of three paths: a size-based path, a
 * general path that splits grouping items, routes options through predicate/action pairs and then
 * expands quantities and checks combos, and an older path. The general path stores the item being
 * converted in an instance property that ObterLocalId reads, so the two public flags must be set
 * before a conversion starts.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Customization = DeliveryIntegration.Domain.Models.Responses.Customization;
using Option = DeliveryIntegration.Domain.Models.Responses.Option;
using Responses = DeliveryIntegration.Domain.Models.Responses;
using ProdutoTipo = DeliveryIntegration.Domain.EnumsConsumer.ProdutoTipoConsumer;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// The factory supplies every repository once, at construction, and the instance keeps them for
    /// its whole life. Removals in this class are soft: they stamp DATADELETE with the current time
    /// instead of deleting rows. Most lookups skip rows whose DATADELETE is set. The contact
    /// searches by document and by name and address, the address search and the wizard option
    /// search do not filter on it.
    /// </summary>
    public class ConsumerDataService : ServiceBase, IConsumerDataService
    {
        protected readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        protected readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        protected readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio;

        private readonly IClienteIntegracaoRepositorio _clienteIntegracaoRepositorio;
        private readonly IContatoRepositorio _contatoRepositorio;
        private readonly IFormaPagamentoRepositorio _formaPagamentoRepositorio;
        private readonly IEnderecoRepositorio _enderecoRepositorio;
        private readonly IProdutoRepositorio _produtoRepositorio;
        private readonly IProdutoDetalheRepositorio _produtoDetalheRepositorio;
        private readonly IComboItemOpcaoRepositorio _comboItemOpcaoRepositorio;
        private readonly IComboItemRepositorio _comboItemRepositorio;
        private readonly IWizardRepositorio _wizardRepositorio;
        private readonly IWizardPerguntasRepositorio _wizardPerguntasRepositorio;
        private readonly IWizardOpcoesRepositorio _wizardOpcoesRepositorio;
        private readonly IFormaPagamentoPrazoRepositorio _formaPagamentoPrazoRepositorio;
        private readonly IOperadoraCartaoRepositorio _operadoraCartaoRepositorio;

        protected readonly IOrderShippingRepositorio _orderShippingRepositorio;
        protected readonly IDeliveryHubProviderRepositorio _deliveryHubProviderRepositorio;
        /// <summary>
        /// When true, IfoodParaConsumerProdutoPadrao runs CheckCombo after the quantity expansion,
        /// which can strip local ids from items whose combo slots are not filled by their
        /// sub-items. Set it to false to return the mapping exactly as built.
        /// </summary>
        public bool VerificarIntegridadeCombo { get; set; } = true;

        /// <summary>
        /// Besides these repositories, the instance holds only the two public flags and the item
        /// stored during a general-path conversion, plus whatever the base class keeps from the
        /// logger.
        /// </summary>
        public ConsumerDataService(ILogger logger, IDHRepositoryFactory repFactory) : base(logger)
        {
            _orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            _orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
            _orderIntegrationLocalLinkRepositorio = repFactory.CreateOrderIntegrationLocalLinkRepositorio();
            _orderShippingRepositorio = repFactory.CreateOrderShippingRepositorio();
            _clienteIntegracaoRepositorio = repFactory.CreateClienteIntegracaoRepositorio();
            _contatoRepositorio = repFactory.CreateContatoRepositorio();
            _formaPagamentoRepositorio = repFactory.CreateFormaPagamentoRepositorio();
            _enderecoRepositorio = repFactory.CreateEnderecoRepositorio();
            _produtoRepositorio = repFactory.CreateProdutoRepositorio();
            _produtoDetalheRepositorio = repFactory.CreateProdutoDetalheRepositorio();
            _comboItemRepositorio = repFactory.CreateComboItemRepositorio();
            _comboItemOpcaoRepositorio = repFactory.CreateComboItemOpcaoRepositorio();
            _wizardRepositorio = repFactory.CreateWizardRepositorio();
            _wizardPerguntasRepositorio = repFactory.CreateWizardPerguntasRepositorio();
            _wizardOpcoesRepositorio = repFactory.CreateWizardOpcoesRepositorio();
            _formaPagamentoPrazoRepositorio = repFactory.CreateFormaPagamentoPrazoRepositorio();
            _operadoraCartaoRepositorio = repFactory.CreateOperadoraCartaoRepositorio();
            _deliveryHubProviderRepositorio = repFactory.CreateDeliveryHubProviderRepositorio();
        }

        /// <summary>
        /// Every order type except Takeout is linked to a customer. A Takeout order is linked only
        /// when it carries a non-blank external id or a non-blank document. Example: Takeout with
        /// idExterno " " and documento null returns false; Delivery with both empty returns true.
        /// </summary>
        public bool DeveVincularCliente(OrderType tipoPedido, string idExterno, string documento)
		{
            if (tipoPedido != OrderType.Takeout)
                return true;

            return !String.IsNullOrWhiteSpace(idExterno) || !String.IsNullOrWhiteSpace(documento);
		}

        /// <summary>
        /// Tries three stages and stops at the first one that yields a live contact: the provider
        /// link for idExterno, the contact with this document, then an exact match on trimmed and
        /// truncated name, street and number. Each stage follows CODIGOCONTATOPRINCIPAL to the
        /// principal contact. Because links are re-pointed, replaced or soft-deleted along the way,
        /// a call can write to the database even when it returns null.
        /// </summary>
        public int? PesquisaCliente(int providerId, string idExterno, string documento, string nome, string endereco, string numero)
        {
            CONTATOS cliente = null;
            // The provider row must exist. Its ID, as a string, is the ORIGEM value that scopes
            // every integration link read or written in this method.
            DeliveryHubProvider provider = _deliveryHubProviderRepositorio.Select(providerId);

            if (!String.IsNullOrEmpty(idExterno))
            {
                // ORIGEM is compared case-insensitively, so links written below with the
                // lower-cased provider ID still match. Only live links for exactly this external
                // id count.
                var clienteIntegracao = _clienteIntegracaoRepositorio.Search(x => x.ORIGEM.Equals(provider.ID.ToString(), StringComparison.OrdinalIgnoreCase) && x.CODIGOINTEGRACAO == idExterno && !x.DATADELETE.HasValue);

                if (clienteIntegracao != null)
                {
                    cliente = _contatoRepositorio.Select(clienteIntegracao.CODIGOCONTATO);

                    //Caso o cliente esteja inativo, e exista outro cliente vinculado ao CPF.
                    if (cliente?.CODIGOCONTATOPRINCIPAL.HasValue == true)
                    {
                        // A contact that points to a principal contact is swapped for that
                        // principal when it is live, and the link is re-pointed so the next lookup
                        // by idExterno lands on the principal directly. If the principal is
                        // deleted or missing, cliente becomes null and the document and name
                        // stages take over.
                        cliente = _contatoRepositorio.Search(x => x.CODIGO == cliente.CODIGOCONTATOPRINCIPAL && !x.DATADELETE.HasValue);

                        if (cliente != null)
                        {
                            clienteIntegracao.CODIGOCONTATO = cliente.CODIGO;
                            _clienteIntegracaoRepositorio.Update(clienteIntegracao);
                        }
                    }

                    //Invalida os outros relacionamentos do cliente, caso existam.
                    List<CLIENTEINTEGRACAO> clientesIntegracaoDuplicados = cliente == null ? new List<CLIENTEINTEGRACAO>() : _clienteIntegracaoRepositorio
                        .SearchAll(x => x.CODIGOCONTATO == cliente.CODIGO && x.ORIGEM.Equals(provider.ID.ToString(), StringComparison.OrdinalIgnoreCase) && x.CODIGOINTEGRACAO != idExterno && !x.DATADELETE.HasValue)
                        .ToList();

                    // Other live links from the same contact and provider with a different
                    // external id are soft-deleted, so idExterno stays as the contact's single
                    // live link for this provider. Example: links 'A' and 'B' exist and idExterno
                    // is 'A', so 'B' gets DATADELETE. When cliente is null the list is empty and
                    // nothing changes.
                    if (clientesIntegracaoDuplicados.Count() > 0)
                    {
                        foreach (var ci in clientesIntegracaoDuplicados)
                        {
                            ci.DATADELETE = DateTime.Now;
                            _clienteIntegracaoRepositorio.Update(ci);
                        }
                    }
                }
            }

            // Second stage. It is reached when idExterno was empty or did not lead to a live
            // contact. The document match itself has no DATADELETE filter; the principal redirect
            // that follows does.
            if (cliente == null && !string.IsNullOrEmpty(documento))
            {
                cliente = _contatoRepositorio.Search(x => x.CNPJOUCPF == documento);

                if (cliente != null)
                {
                    if (cliente?.CODIGOCONTATOPRINCIPAL.HasValue == true)
                    {
                        cliente = _contatoRepositorio.Search(x => x.CODIGO == cliente.CODIGOCONTATOPRINCIPAL && !x.DATADELETE.HasValue);
                    }

                    if (cliente != null)
                    {
                        CLIENTEINTEGRACAO clienteIntegracao = _clienteIntegracaoRepositorio.Search(x => x.CODIGOCONTATO == cliente.CODIGO && x.ORIGEM.Equals(provider.ID.ToString(), StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue );

                        if (clienteIntegracao != null)
                        {
                            //Entregador
                            Guid entregador = Guid.Empty;
                            // If the contact's live link for this provider has a code that parses
                            // as a Guid, the contact is discarded and the name and address stage
                            // runs next. Any other existing link is soft-deleted and replaced by a
                            // new one carrying idExterno. A contact with no link for this provider
                            // is returned as found, without a new link.
                            if (Guid.TryParse(clienteIntegracao.CODIGOINTEGRACAO, out entregador)) { cliente = null; }
                            else
                            {
                                clienteIntegracao.DATADELETE = DateTime.Now;
                                _clienteIntegracaoRepositorio.Update(clienteIntegracao);
                                // ORIGEM is written lower-cased; the case-insensitive comparisons
                                // above make either casing match.
                                CLIENTEINTEGRACAO integracao = new CLIENTEINTEGRACAO
                                {
                                    CODIGOCONTATO = cliente.CODIGO,
                                    CODIGOINTEGRACAO = idExterno,
                                    ORIGEM = provider.ID.ToString().ToLower(),
                                    DATAINSERT = DateTime.Now,
                                };

                                _clienteIntegracaoRepositorio.Insert(integracao);
                            }
                        }
                    }
                }
            }

            // Third stage. It runs when the earlier stages missed, including when a Guid-coded
            // link discarded the document match.
            if (cliente == null)
            {
                // The length test counts the untrimmed name. Example: "  Abc  " has length 7,
                // passes, and is searched as "Abc" after trimming.
                if (!string.IsNullOrEmpty(nome) && nome?.Length > 4 && !string.IsNullOrEmpty(endereco) && !string.IsNullOrEmpty(numero))
                {
                    // Name, street and number are trimmed and cut to 80, 80 and 10 characters,
                    // then compared exactly with the stored values.
                    string nomeAux = nome.Trim().Substring(0, Math.Min(nome.Trim().Length, 80));
                    string enderecoAux = endereco.Trim().Substring(0, Math.Min(endereco.Trim().Length, 80));
                    string numeroAux = numero.Trim().Substring(0, Math.Min(numero.Trim().Length, 10));

                    cliente = _contatoRepositorio.Search(x => x.NOME == nomeAux
                    && x.ENDERECO == enderecoAux
                    && x.NUMERO == numeroAux);

                    if (cliente?.CODIGOCONTATOPRINCIPAL.HasValue == true)
                    {
                        cliente = _contatoRepositorio.Search(x => x.CODIGO == cliente.CODIGOCONTATOPRINCIPAL && !x.DATADELETE.HasValue);
                    }
                }

                // Only a contact found by name and address reaches this block. Its first live link
                // for this provider decides the outcome. A Guid code discards the contact.
                // Otherwise, with a non-empty idExterno, any existing link is soft-deleted and a
                // new one for idExterno is inserted. Guid.TryParse returns false for a null code,
                // so a contact with no link goes down the insert branch. With an empty idExterno
                // the contact is returned unchanged.
                if (cliente != null)
                {
                    CLIENTEINTEGRACAO clienteIntegracao = _clienteIntegracaoRepositorio.SelectFirstOrDeFault(x => x.CODIGOCONTATO == cliente.CODIGO && x.ORIGEM.Equals(provider.ID.ToString(), StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue);

                    //Entregador
                    Guid entregador = Guid.Empty;
                    if (Guid.TryParse(clienteIntegracao?.CODIGOINTEGRACAO, out entregador)) { cliente = null; }
                    else if (!string.IsNullOrEmpty(idExterno))
                    {
                        if (clienteIntegracao != null)
                        {
                            clienteIntegracao.DATADELETE = DateTime.Now;
                            _clienteIntegracaoRepositorio.Update(clienteIntegracao);
                        }

                        var integracao = new CLIENTEINTEGRACAO
                        {
                            CODIGOCONTATO = cliente.CODIGO,
                            CODIGOINTEGRACAO = idExterno,
                            ORIGEM = provider.ID.ToString().ToLower(),
                            DATAINSERT = DateTime.Now,
                        };

                        _clienteIntegracaoRepositorio.Insert(integracao);
                    }
                }
            }

            // The result is null when all stages miss, when a principal redirect meets a deleted
            // principal, or when a Guid-coded link discarded the last match.
            return cliente?.CODIGO;
        }

        /// <summary>
        /// Returns the code of the customer's stored address that matches CEP, street and number,
        /// or null when the customer code is null or no row matches. Street, number and complement
        /// are cut to 80, 10 and 150 characters but not trimmed, so any surrounding spaces must
        /// match the stored values too.
        /// </summary>
        public int? PesquisaClienteEndereco(int? codigoClienteConsumer, string cep, string logradouro, string numero, string complemento)
        {
            if (codigoClienteConsumer == null) { return null; }

            string logradouroAux = !string.IsNullOrEmpty(logradouro) ? logradouro.Substring(0, Math.Min(logradouro.Length, 80)) : "";
            string numeroAux = !string.IsNullOrEmpty(numero) ? numero.Substring(0, Math.Min(numero.Length, 10)) : "";
            string complementoAux = !string.IsNullOrEmpty(complemento) ? complemento.Substring(0, Math.Min(complemento.Length, 150)) : "";
            string _cep = !string.IsNullOrEmpty(cep) ? cep : "";

            // An 8-character numeric CEP is also tried in masked form, and the query accepts
            // either form. Example: "01310100" parses to 1310100, which the format pads to
            // "01310-100". Any other length is matched only as given, and a null CEP searches for
            // null or an empty string.
            if (cep?.Length == 8 && long.TryParse(cep, out long cepLong))
            {
                _cep = string.Format(@"{0:00000-000}", cepLong);
            }

            var endereco = _enderecoRepositorio.Search(x => x.CODIGOCONTATO == codigoClienteConsumer
                && new[] { cep, _cep }.Contains(x.CEP)
                && x.LOGRADOURO == logradouroAux
                && x.NUMERO == numeroAux);

            // A found address takes a new non-empty complement when it differs from the stored
            // one. An empty incoming complement never clears the stored value.
            if (endereco != null && !string.IsNullOrEmpty(complementoAux))
            {
                if (endereco?.COMPLEMENTO != complementoAux)
                {
                    endereco.COMPLEMENTO = complementoAux;
                    _enderecoRepositorio.Update(endereco);
                }
            }

            return endereco?.CODIGO;
        }

        /// <summary>
        /// Maps an order payment to a local payment form code. PaymentUtils turns the method name,
        /// online flag and provider into a description, which must match a live form. When a card
        /// brand is given, it must resolve to an operator, falling back to 'Outros', and to a
        /// payment term for that form or an accepted alternative. Each failure logs an alert and
        /// returns null. Only the form code is returned, not the operator.
        /// </summary>
        public int? PesquisaMetodoPagamento(string nome, string operadora, bool online, OrderOriginProvider provider)
        {
            // Online payments skip this check and reach GetPaymentMethodName even with an empty
            // name.
            if (!online && string.IsNullOrEmpty(nome))
            {
                _logger?.WriteAlert($"{provider}: pagamento recebido sem método informado. Não será lançado automaticamente.");
                return null;
            }

            string nomeFormaPagamento = PaymentUtils.GetPaymentMethodName(nome, online, (int)provider);
            // Descriptions are compared case-insensitively among live forms. A miss logs both the
            // mapped description and the raw method name.
            var formaPagamento = _formaPagamentoRepositorio.Search(x => x.DESCRICAO.Equals(nomeFormaPagamento, StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue);

            if (formaPagamento == null)
            {
                _logger?.WriteAlert($"{provider}: forma de pagamento '{nomeFormaPagamento}' (método '{nome}') não está cadastrada. Pagamento não será lançado automaticamente.");
                return null;
            }

            // With no brand, the form code is returned without any operator or term check.
            if (!string.IsNullOrEmpty(operadora))
            {
                // The brand is mapped by GetPaymentBrandName, then matched case-insensitively by
                // name against live operators.
                string nomeOperadora = PaymentUtils.GetPaymentBrandName(operadora);

                var operadoraCartao = _operadoraCartaoRepositorio.Search(x => x.NOME.Equals(nomeOperadora, StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue);

                if (operadoraCartao == null)
                {
                    nomeOperadora = "Outros";
                    operadoraCartao = _operadoraCartaoRepositorio.Search(x => x.NOME.Equals(nomeOperadora, StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue);

                    if (operadoraCartao == null)
                    {
                        _logger?.WriteAlert($"{provider}: bandeira '{operadora}' não está cadastrada e não existe a operadora 'Outros' para servir de alternativa. Pagamento não será lançado automaticamente.");
                        return null;
                    }
                }

                var formaPagamentoPrazo = _formaPagamentoPrazoRepositorio.Search(x => x.CODIGOFORMAPAGAMENTO == formaPagamento.CODIGO && x.CODIGOOPERADORACARTAO == operadoraCartao.CODIGO && !x.DATADELETE.HasValue);

                // A missing term for this form and operator is not final, because
                // ResolveuPrazoAlternativo may still accept the payment. The original brand text
                // is passed to it only for its log messages.
                if (formaPagamentoPrazo == null && !ResolveuPrazoAlternativo(formaPagamento, operadora, provider))
                {
                    return null;
                }
            }

            return formaPagamento.CODIGO;
        }

        /// <summary>
        /// Decides whether a payment can go ahead although its brand has no term on the form. It
        /// returns true when the form has no live term for any operator, or when it has one for the
        /// 'Outros' operator. Otherwise it logs an alert and returns false. Example: a form with
        /// terms only for brand X, paid with brand Y and with no 'Outros' term, returns false.
        /// </summary>
        private bool ResolveuPrazoAlternativo(FORMASPAGAMENTO formaPagamento, string operadora, OrderOriginProvider provider)
        {
            // A brand is rejected for a missing term only when the form has at least one live term
            // configured.
            bool formaTemAlgumPrazo = _formaPagamentoPrazoRepositorio.Search(x => x.CODIGOFORMAPAGAMENTO == formaPagamento.CODIGO && !x.DATADELETE.HasValue) != null;
            if (!formaTemAlgumPrazo)
                return true;

            // 'Outros' is looked up by name, case-insensitively, like the fallback
            // PesquisaMetodoPagamento uses for unknown brands.
            var operadoraOutros = _operadoraCartaoRepositorio.Search(x => x.NOME.Equals("Outros", StringComparison.OrdinalIgnoreCase) && !x.DATADELETE.HasValue);
            if (operadoraOutros != null)
            {
                var prazoOutros = _formaPagamentoPrazoRepositorio.Search(x => x.CODIGOFORMAPAGAMENTO == formaPagamento.CODIGO && x.CODIGOOPERADORACARTAO == operadoraOutros.CODIGO && !x.DATADELETE.HasValue);
                if (prazoOutros != null)
                {
                    _logger?.WriteAlert($"{provider}: a bandeira '{operadora}' não tem prazo cadastrado na forma '{formaPagamento.DESCRICAO}'. Pagamento será lançado na operadora 'Outros'.");
                    return true;
                }
            }

            _logger?.WriteAlert($"{provider}: a forma '{formaPagamento.DESCRICAO}' não tem prazo cadastrado para a bandeira '{operadora}' nem para 'Outros'. Pagamento não será lançado automaticamente.");
            return false;
        }

        /// <summary>
        /// Converts one iFood item into local items. Items whose code is of type Tamanho are
        /// resolved here from their options. Principal details of the item's size become the item
        /// itself or, when several flavour portions share the size, fractional sub-items.
        /// Complement details and their customizations become sub-items. Any other option is added
        /// unmapped and clears every local id on the item. All other items go to
        /// IfoodParaConsumerProdutoPadrao.
        /// </summary>
        public List<Item> MapearItemIfood(Responses.Item itemIfood)
        {
            var listRetorno = new List<Item>();
            var itemExternalCode = ExternalCodeBuilder.Create(itemIfood.externalCode);
            if (itemExternalCode.Tipo == ExternalCodeTipoEnum.Tamanho)
            {
                var quantity = itemIfood.quantity > 0 ? itemIfood.quantity : 1;

                // One consumer item is produced per unit ordered when the size is found locally,
                // each still carrying the full iFood prices; otherwise a single item carries the
                // full quantity. A quantity of 0 or less is treated as 1.
                for (var i = 1; i <= quantity; i++)
                {
                    // Each pass builds a fresh item carrying the full iFood quantity and prices.
                    // Quantity, price and LocalId are replaced below once size options match.
                    var itemConsumer = new Item
                    {
                        ExternalId = itemIfood.id,
                        Name = itemIfood.name,
                        Quantity = itemIfood.quantity,
                        ItemPrice = (decimal)itemIfood.price,
                        Observations = itemIfood.observations,
                        SubItens = new List<Item>(),
                        TotalPrice = (decimal)itemIfood.totalPrice,
                        ImageUrl = itemIfood.imageUrl,
                        ItemTypeForIfood = itemIfood.type
                    };

                    // Produto sem detalhe encontrado
                    if (string.IsNullOrEmpty(itemIfood.externalCode))
                    {
                        // An item with no external code yields one unmapped item and ends the
                        // method on the first pass, whatever the quantity.
                        itemConsumer.LocalId = null;
                        listRetorno.Add(itemConsumer);
                        return listRetorno;
                    }
                    
                    
                    // Option Externals Codes, peut conter produto e codigo de Opção (Wizard)
                    var externalsCodesList = itemIfood.options
                        ?.Where(si => si.unitPrice > 0 || !string.IsNullOrEmpty(si.externalCode))
                        .Select(si => ExternalCodeBuilder.Create(si.externalCode).CodigoProdutoDetalhe)
                        .ToList();
                    
                    // Produto sem detalhe encontrado
                    if (externalsCodesList == null)
                    {
                        // The list is null only when the item has no options at all. An empty list
                        // continues and simply loads no details. When codes are collected, options
                        // with no price and no external code are ignored.
                        itemConsumer.LocalId = null;
                        listRetorno.Add(itemConsumer);
                        return listRetorno;
                    }
                    
                    // Only live details whose code appears among the option codes are loaded. This
                    // query runs again on each pass of the quantity loop.
                    var produtoDetalheList = _produtoDetalheRepositorio.SearchAll(pd => externalsCodesList.Contains(pd.CODIGO) && !pd.DATADELETE.HasValue).ToList();
                    
                    
                    // Separar o registro principal (Ex: Pizza Meio a Meio m) e os complementos (Ex: Cheddar e Catupiry)
                    var porTamanhoList = produtoDetalheList.Where(p => p.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Principal && p.CODIGOPRODUTOTAMANHO == itemExternalCode.CodigoPK);

                    // The loaded details are split three ways: principal products of this item's
                    // size (the CodigoPK of the item code), complements of any size, and
                    // everything else, which goes to invalidList and later becomes unmapped
                    // options. These are deferred queries over the loaded list, evaluated each
                    // time they are enumerated.
                    var complementoList = produtoDetalheList.Where(p => p.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Complemento);
                    // invalidos
                    var invalidList = produtoDetalheList.Where(p => !porTamanhoList.Contains(p) && !complementoList.Contains(p));
                    
                    // Caso seja integração de meio-a-meio, é preciso calcular quantos o tamanho tem de variedades
                    // Ex: Meio calabresa e meio frango
                    //     - Se pedidos 1 no iFood, teremos 2 no Consumer, com 1/2 quantidade
                    //     - Se pedir uma Pizza G no iFood, teremos 4 Pizzas no Consumer, com 1/4 quantidade
                    //     - Se pedir uma Pizza G no iFood, porém vier 3 opções, teremos 6 Pizzas no Consumer, com 1/6 quantidade
                    int? porcoesTamanho = itemIfood.options?.Where(si => porTamanhoList.Select(t => t.CODIGO).Contains(ExternalCodeBuilder.Create(si.externalCode).CodigoProdutoDetalhe.GetValueOrDefault()))
                        .Sum(si => si.quantity);

                    // porcoesTamanho is the portion count used as the fraction denominator. It
                    // cannot be null here, because the options were checked above. LocalId starts
                    // null so that, in the split case, the first matching part claims it.
                    itemConsumer.LocalId = null;

                    //Itera sobre a lista de produtos variedades. Se não houver integração de meio-a-meio, irá ser executado apenas uma vez.
                    foreach (var parte in porTamanhoList)
                    {
                        itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_TAMANHO;
                        // Every detail in porTamanhoList was loaded from an option code, so an
                        // option with this code exists. When the code repeats, the first such
                        // option is used.
                        var option = itemIfood.options.FirstOrDefault(si => ExternalCodeBuilder.Create(si.externalCode).CodigoProdutoDetalhe == parte.CODIGO);

                        // Split case: the item takes the first part's code with its quantity and
                        // price zeroed, and the price moves into per-portion sub-items for every
                        // part.
                        if (porcoesTamanho != null && porcoesTamanho > 1)
                        {
                            if (itemConsumer.LocalId == null)
                            {
                                itemConsumer.LocalId = parte.CODIGO;
                                itemConsumer.Quantity = 0;
                                itemConsumer.UnitPrice = 0;
                            }
                            

                            var countExternalCode = option.quantity;
                            // An option quantity of 1 may stand for the same flavour listed across
                            // several options, so quantities of all options with this code are
                            // summed. Example: two separate options for code 12, each with
                            // quantity 1, produce two sub-items.
                            if (countExternalCode == 1)
                            {
                                countExternalCode = itemIfood.options.Where(si => ExternalCodeBuilder.Create(si.externalCode).CodigoProdutoDetalhe == parte.CODIGO).Sum(q => q.quantity);
                            }

                            for (var j = 0; j < countExternalCode; j++)
                            {
                                // Each sub-item is 1/porcoesTamanho of a unit, priced at the
                                // option's per-unit price times the portion count, so quantity
                                // times price gives back that option's share. Example:
                                // porcoesTamanho 2, option price 30 and quantity 1 give Quantity
                                // 0.5 and UnitPrice 60. With 3 portions, Quantity rounds to
                                // 0.3333.
                                itemConsumer.SubItens.Add(
                                    new Item
                                    {
                                        ExternalId = option.id,
                                        Name = option.name,
                                        Quantity = (1 / (decimal?)porcoesTamanho).ToDecimalRound(4).GetValueOrDefault(),
                                        UnitPrice = (option.price / option.quantity * porcoesTamanho).ToDecimalRound(2).GetValueOrDefault(),
                                        Addition = option.addition.ToDecimalRound(2).GetValueOrDefault(), 
                                        LocalId = parte.CODIGO,
                                        ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_TAMANHO,
                                        ItemTypeForIfood = option.type
                                    });
                            }

                            continue;
                        }
                        
                        // Single-portion case: the item becomes this size detail and takes the
                        // option's name, quantity and unit price. If more than one part reaches
                        // this point, the last one wins.
                        itemConsumer.LocalId = parte.CODIGO;
                        itemConsumer.Name = option.name;
                        itemConsumer.Quantity = option.quantity;
                        itemConsumer.UnitPrice = (decimal)option.unitPrice;
                        itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_TAMANHO;
                        itemConsumer.ItemTypeForIfood = option.type;
                    }
                    
                    // Observacoes
                    if (string.IsNullOrEmpty(itemConsumer.Observations))
                    {
                        itemConsumer.Observations = itemIfood.observations;
                    }
                    else if (!string.IsNullOrEmpty(itemIfood.observations) && string.IsNullOrEmpty(itemConsumer.Observations))
                    {
                        itemConsumer.Observations += ", " + itemIfood.observations;
                    }

                    // Each complement detail becomes a sub-item linked by its code. Option types
                    // that In matches against SPECIFICATION or CUTLERY become
                    // CODIGOPRODUTOTIPO_C1, and any other type becomes OPTION_COMPLEMENTO. The
                    // option's customizations follow it, typed the same way and sharing the
                    // complement's LocalId.
                    foreach (var complemento in complementoList ?? Enumerable.Empty<PRODUTODETALHE>())
                    {
                        var option = itemIfood.options.FirstOrDefault(si => ExternalCodeBuilder.Create(si.externalCode).CodigoProdutoDetalhe == complemento.CODIGO);
                        itemConsumer.SubItens.Add(new Item
                        {
                            ExternalId = option.id,
                            Name = option.name,
                            Quantity = option.quantity,
                            UnitPrice = (decimal)option.price,
                            LocalId = complemento.CODIGO,
                            ItemTypeForConsumer = (option.type?.In(new[] { "SPECIFICATION", "CUTLERY" })) ?? false ? ItemTypeForConsumer.CODIGOPRODUTOTIPO_C1 : ItemTypeForConsumer.OPTION_COMPLEMENTO,
                            ItemTypeForIfood = option.type
                        });


                        // Customizations
                        foreach (var customization in option.Customizations ?? Enumerable.Empty<Customization>())
                        {
                            itemConsumer.SubItens.Add(new Item
                            {
                                ExternalId = customization.Id,
                                Name = customization.Name,
                                Quantity = customization.Quantity,
                                UnitPrice = (decimal)customization.UnitPrice,
                                LocalId = complemento.CODIGO,
                                ItemTypeForConsumer = (customization.Type?.In(new[] { "SPECIFICATION", "CUTLERY" })) ?? false ? ItemTypeForConsumer.CODIGOPRODUTOTIPO_C1 : ItemTypeForConsumer.OPTION_COMPLEMENTO,
                                ItemTypeForIfood = customization.Type
                            });
                        }
                    }

                    // Adicionar possíveis outros produtos a venda, como complementos e sabores.
                    var sublist = itemIfood.options
                        ?.Where(opt => !itemConsumer.SubItens.Any(si => si.LocalId.ToString() == opt.externalCode)
                                    && (!produtoDetalheList.Any(pd => pd.CODIGO.ToString() == opt.externalCode) || invalidList.Any(pd => pd.CODIGO.ToString() == opt.externalCode)))
                        .ToList();

                    // sublist holds the options that no sub-item's LocalId already represents and
                    // that are either missing from the loaded details or classed invalid; both
                    // tests compare the raw external code string with the code. Each one is added
                    // with no local id. It also clears LocalId on the item and on its direct
                    // sub-items, so a single unknown option unmaps the whole item.
                    foreach (var opt in sublist)
                    {
                        itemConsumer.SubItens.Add(new Item
                        {
                            ExternalId = opt.id,
                            Name = opt.name,
                            Quantity = opt.quantity,
                            UnitPrice = (decimal)opt.price,
                            LocalId = null,
                            ItemTypeForIfood = opt.type
                        });

                        itemConsumer.LocalId = null;
                        itemConsumer.SubItens.ForEach(sub => sub.LocalId = null);
                    }

                    listRetorno.Add(itemConsumer);
                    // Without a size match, the item is added once and the loop stops, so the
                    // iFood quantity stays on that single item. With a matched size, one item is
                    // added per ordered unit.
                    if (!porTamanhoList.Any()) break;
                }
            }
            else
            {
                //Converter o produto em agrupador para produto padrão
                listRetorno = (List<Item>)IfoodParaConsumerProdutoPadrao(itemIfood);
            }
            
            return listRetorno;
        }
        /// <summary>
        /// Expands item quantities in place. It picks combo-tagged items (OPTION_ADICIONAIS) and
        /// principal items with quantity above 1 and at least one sub-item. Each becomes a
        /// principal, and the same object is appended again for every extra unit. Because the
        /// appended entries are the same reference, changing one entry changes all of them.
        /// </summary>
        public void AdicionarQuantidadeDeItens(IList<Item> itensProcessados)
        {
            // The selection is copied with ToList before any insert, so the appended references
            // are not picked up again by the loop.
            var itensAdicionais = itensProcessados.Where(x => (x.ItemTypeForConsumer == ItemTypeForConsumer.OPTION_ADICIONAIS) || (x.ItemTypeForConsumer == ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL && (x.Quantity > (decimal)1) && !(x.SubItens.Count < 1))).ToList();
            bool adicionalEmDobro = false;
            
            foreach (var adicional in itensAdicionais)
            {
                // Only the first combo-tagged item, in list order, folds its prices into its first
                // OPTION_PRINCIPAL sub-item. Principal items pass this block without setting the
                // flag.
                if (!adicionalEmDobro)
                {
                    if (adicional.ItemTypeForConsumer == ItemTypeForConsumer.OPTION_ADICIONAIS)
                    {
                        var optionAdicionalPai = adicional.SubItens.Where(x => x.ItemTypeForConsumer == ItemTypeForConsumer.OPTION_PRINCIPAL).FirstOrDefault();

                        if (optionAdicionalPai != null)
                        {
                            optionAdicionalPai.ItemPrice = optionAdicionalPai.ItemPrice + adicional.ItemPrice;
                            // The combo unit price is spread over the sub-item's quantity, taken
                            // as at least 1. Example: combo UnitPrice 10 and a sub-item with
                            // Quantity 2 and UnitPrice 15 give 15 + 10/2 = 20.
                            optionAdicionalPai.UnitPrice = optionAdicionalPai.UnitPrice + (adicional.UnitPrice / Math.Max(optionAdicionalPai.Quantity, 1));
                        }

                        adicionalEmDobro = true;
                    }
                }

                // Quantity is truncated to an int. Combo-tagged items drop to 0 and principals to
                // 1, and then quantity minus one extra references are appended. Example: a
                // principal with Quantity 3 ends as three entries of one object with Quantity 1,
                // and 2.5 counts as 2.
                var quantidade = (int)adicional.Quantity;
                adicional.Quantity = adicional.ItemTypeForConsumer == ItemTypeForConsumer.OPTION_ADICIONAIS ? 0 : 1;
                adicional.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL;
                for (int i = 1; i < quantidade; i++)
                {
                    itensProcessados.Insert(itensProcessados.Count(), adicional);
                }
            }
        }

		/// <summary>
		/// When true, any item without an external code is split into separate items from its
		/// options, the same way as a grouping item. The flag also changes when ObterLocalId keeps
		/// an option's code.
		/// </summary>
		public bool PermitirItemIfoodAgrupador { get; set; } = false;
        /// <summary>
        /// Variavel interna apenas para verificar se o item veio com external code
        /// </summary>
        private Responses.Item getItemIfood { get; set; }

        //Metodo responsavel por converter os produtos options no formato Ifood para itens no formato consumer
        public IList<Item> IfoodParaConsumerProdutoPadrao(Responses.Item itemIfood)
        {
            // The item is stored first because ObterLocalId, reached through the sub-item builders
            // below, reads its external code. The grouping reset that follows blanks that code on
            // this same object.
            getItemIfood = itemIfood;
            // itensIfood lists the items to build: either the incoming item itself or, for
            // grouping items, the items made from its options.
            IList<Responses.Item> itensIfood = new List<Responses.Item>();
            IList<Item> itensConsumer = new List<Item>();
            var externalCodeDoItem = ExternalCodeBuilder.Create(itemIfood.externalCode);
            // The grouping code is blanked on the caller's own item object, so the caller,
            // ObterLocalId and the CheckCombo call at the end all see an empty external code.
            if (externalCodeDoItem.Tipo == ExternalCodeTipoEnum.Agrupador)
            {
                //Corrigir externals code que subimos para o iFood que não deviam  estar lá.
                itemIfood.externalCode = string.Empty;
            }

            // Verificar se o produto é através do option ou não.
            if (!string.IsNullOrEmpty(itemIfood.externalCode))
            {
                itensIfood.Add(itemIfood);
            }
            else if (PermitirItemIfoodAgrupador || externalCodeDoItem.Tipo == ExternalCodeTipoEnum.Agrupador)// Configuração do cliente.
            {
                // Grouping items, and any item without a code while PermitirItemIfoodAgrupador is
                // set, are split into separate items. When options are null, nothing is added and
                // the method returns an empty list.
                ConverterOptiomParaItem(itensIfood, itemIfood);
            }
            else //Caso todos os externals code não existam
            {
                // Enviar todos options como Sub itens do Item
                itensIfood.Add(itemIfood);
            }

            //O item de sistema a ser considerado
            Item itemConsumer = null;
            foreach (var item in itensIfood)
            {
                // Each option goes to the action of the first predicate that holds, tested in the
                // order product, complement, wizard. An option with no matching handler, or one
                // whose handler list could not be built, becomes an unmapped sub-item. Each
                // customization is converted with ToOption and routed the same way right after its
                // option.
                itemConsumer = CriarItemConsumer(item);

                foreach (var option in item.options ?? Enumerable.Empty<Option>())
                {
                    var funcoes = FuncoesSubitem(itemConsumer, option);
                    var funcao = funcoes?.Find(a => a.Item1.Invoke());// Verificar se é esperando uma funcao dentro da lista
                    if (funcao?.Item2 != null)
                    {
                        funcao?.Item2.Invoke();
                    }
                    else //Nao encontrado produto ou opcao no Consumer
                    {
                        itemConsumer.SubItens.Add(CriarSubItemConsumerErroDeIntegracao(option));
                    }

                    foreach (var customization in option.Customizations ?? Enumerable.Empty<Customization>())
                    {
                        var funcoesCustomization = FuncoesSubitem(itemConsumer, customization.ToOption());
                        var funcaoCustomization = funcoesCustomization?.Find(a => a.Item1.Invoke());// Verificar se é esperando uma funcao dentro da lista
                        if (funcaoCustomization?.Item2 != null)
                        {
                            funcaoCustomization?.Item2.Invoke();
                        }
                        else //Nao encontrado produto ou opcao no Consumer
                        {
                            itemConsumer.SubItens.Add(CriarSubItemConsumerErroDeIntegracao(customization.ToOption()));
                        }
                    }
                }
                itensConsumer.Insert(itensConsumer.Count, itemConsumer);
            }
            // possíveis itens adicionais
            AdicionarQuantidadeDeItens(itensConsumer);
            
            // The combo check runs after the quantity expansion, so it sees each repeated
            // reference, and clearing ids on one entry clears them on all its copies.
            if (VerificarIntegridadeCombo)
                CheckCombo(itensConsumer, itemIfood.externalCode);

            // The result is sorted by item name, so it does not keep iFood order, and items that
            // share a name end up next to each other.
            return itensConsumer.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Runs only when the external code is an integer naming a live Combo detail. For each
        /// processed item and each live combo slot of its LocalId, at least one direct sub-item
        /// must carry a LocalId among that slot's live options. One empty slot clears LocalId on
        /// the item and its direct sub-items. Example: slots Drink and Side, sub-items matching
        /// only Drink options, and the item loses its ids. Exceptions go to the console, leaving
        /// the list as it stood.
        /// </summary>
        private void CheckCombo(IList<Item> itensProcessados, string externalCode)
        {
            try
            {
                // Blank or non-numeric codes skip the check, including a grouping code that was
                // blanked earlier.
                if (!int.TryParse(externalCode, out int localId)) return;

                var item = _produtoDetalheRepositorio.SelectFirstOrDeFault(pd => pd.CODIGO == localId && !pd.DATADELETE.HasValue);
                if (item?.PRODUTOS?.CODIGOPRODUTOTIPO != (int)ProdutoTipo.Combo) return;

                // Valida se o item possui os subitens necessarios para ser um combo.
                foreach (var i in itensProcessados)
                {
                    var comboItemIds = _comboItemRepositorio
                        .SearchAll(x => x.CODIGOPRODUTODETALHE == i.LocalId && x.DATADELETE == null)
                        .Select(x => x.CODIGO)
                        .ToList();

                    bool temSubItens = false;

                    foreach (var combo in comboItemIds)
                    {
                        var comboItemOpcao = _comboItemOpcaoRepositorio
                            .SearchAll(x => x.CODIGOCOMBOITEM == combo && x.DATADELETE == null)
                            .Select(x => x.CODIGOPRODUTODETALHE)
                            .ToList();

                        if ((i.SubItens?.Count(x => x.LocalId != null && comboItemOpcao.Contains(x.LocalId.Value)) ?? 0) == 0)
                        {
                            temSubItens = true;
                            break;
                        }
                    }

                    if (temSubItens)
                    {
                        i.LocalId = null;
                        i.SubItens.ForEach(x => x.LocalId = null);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #region Helpers to Parse Items

        /// <summary>
        /// Builds the routing table for one option: three predicate/action pairs that the caller
        /// tests in order, running the action of the first true predicate. The detail is fetched
        /// once here and captured by the lambdas, so testing the predicates costs no further
        /// queries. A Principal or Adicional detail wins over Complemento, and both win over a
        /// Wizard code. On any exception the method returns null, which the caller treats as no
        /// handler.
        /// </summary>
        private List<Tuple<Func<bool>, Action>> FuncoesSubitem(Item consumerItem, Option iFoodOption)
        {
            try
            {
                var externalCodeIfoodOption = ExternalCodeBuilder.Create(iFoodOption.externalCode);
                //Produto detalhe buscado pelo option.external code
                var optionProduto = _produtoDetalheRepositorio.SelectFirstOrDeFault(pd => pd.CODIGO == externalCodeIfoodOption.CodigoProdutoDetalhe && !pd.DATADELETE.HasValue);
                return new List<Tuple<Func<bool>, Action>>
            {
                new Tuple<Func<bool>, Action>(
                //Verificar se o option é produto principal
                () => optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Principal || optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Adicional   // Verificar se o option.externalCode é do tipo produto
                , () => CriarSubItemConsumerProduto(consumerItem, iFoodOption) // Metodo associado a verificação
                ),
                 new Tuple<Func<bool>, Action>(
                //Verificar se o option é complemento
                () => optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO ==  (int)ProdutoTipo.Complemento // Verificar se o option.externalCode é do tipo produto
                , () => CriarSubItemConsumerComplemento(consumerItem, iFoodOption) // Metodo associado a verificação
                ),
                 new Tuple<Func<bool>, Action>(
                //Verificar se o option é Wizard
                () => externalCodeIfoodOption.Tipo == ExternalCodeTipoEnum.Wizard // Verificar se o option.externalCode é do tipo produto
                , () => CriarSubItemConsumerWizardOpcoes(consumerItem, iFoodOption, externalCodeIfoodOption) // Metodo associado a verificação
                )
                };
            }
            catch (Exception)
            {
                return default;
            }
        }


        /// <summary>
        /// O item por ser um combo ou produto comun precisa ser tratado para receber os subitens
        /// </summary>
        /// <param name="iFoodItem"></param>
        /// <returns></returns>
        private Item CriarItemConsumer(Responses.Item iFoodItem)
        {
            // The item matches a live Principal, Combo or Adicional detail by detail code or by
            // product code (CodigoPK), taking the first row found. With no match, LocalId is null
            // and the item is typed principal. A combo is typed OPTION_ADICIONAIS, the tag
            // AdicionarQuantidadeDeItens looks for. The iFood quantity must be non-zero, since
            // SubItensPrice divides by it as a decimal and decimal division by zero throws.
            var externalCodeIfoodItem = ExternalCodeBuilder.Create(iFoodItem.externalCode);
            var itemIntegracao = _produtoDetalheRepositorio.SelectFirstOrDeFault(pd => (pd.CODIGO == externalCodeIfoodItem.CodigoProdutoDetalhe || pd.CODIGOPRODUTO == externalCodeIfoodItem.CodigoPK)
             && (pd.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Principal || pd.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Combo || pd.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Adicional) //Apenas produtos e combos e Adicionais
           && !pd.DATADELETE.HasValue);//Apenas nao excluidos
            //Prepara o item que enviaremos ao consumer
            var itemConsumer = new Item
            {
                ExternalId = iFoodItem.id,
                Name = iFoodItem.name,
                Quantity = iFoodItem.quantity,
                UnitPrice = (decimal)iFoodItem.unitPrice,
                //Obter valor de excessão para itens de composição de seleções no iFood
                ItemPrice = (decimal)iFoodItem.unitPrice,
                SubItensPrice = (decimal)iFoodItem.optionsPrice / (decimal)iFoodItem.quantity,
                Observations = iFoodItem.observations,
                SubItens = new List<Item>(),
                TotalPrice = (decimal)iFoodItem.totalPrice,
                ItemTypeForConsumer = itemIntegracao?.PRODUTOS?.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Combo ? ItemTypeForConsumer.OPTION_ADICIONAIS : ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL,
                LocalId = itemIntegracao?.CODIGO
            };

            return itemConsumer;
        }

        /// <summary>
        /// Cria um subitem do tipo produto para o item principal. O produto padrão era uma Pizza Meio a Meio, entao a mesma possui outros produtos dentro deles
        /// </summary>
        /// <param name="consumerItem">Item principal</param>
        /// <param name="iFoodOption">option associado ao Item principal</param>
        private void CriarSubItemConsumerProduto(Item consumerItem, Responses.Option iFoodOption)
        {
            // ItemPrice is quantity times unit price; example: quantity 2 at 12.5 gives 25. The
            // empty SubItens list lets complements be nested under this sub-item later. LocalId
            // comes from ObterLocalId and may be null, or 0 for a non-numeric code.
            var item = new Item
            {
                ExternalId = iFoodOption.id,
                Name = iFoodOption.name,
                Quantity = iFoodOption.quantity,
                SubItens = new List<Item>(),
                ItemPrice = (iFoodOption.quantity * iFoodOption.unitPrice).ToDecimal(),
                UnitPrice = (decimal)iFoodOption.unitPrice,
                ItemTypeForConsumer = ItemTypeForConsumer.OPTION_PRINCIPAL,
                LocalId = ObterLocalId(consumerItem, iFoodOption.externalCode)
            };

            //Adicionar ao item principal
            consumerItem.SubItens.Add(item);
        }

        /// <summary>
        /// Cria um subitem do tipo complemento para o item principal. O produto padrão era uma Pizza Meio a Meio, entao a mesma possui outros produtos dentro deles
        /// </summary>
        /// <param name="consumerItem">Item principal</param>
        /// <param name="iFoodOption">option associado ao Item principal</param>
        private void CriarSubItemConsumerComplemento(Item consumerItem, Responses.Option iFoodOption)
        {
            var item = new Item
            {
                ExternalId = iFoodOption.id,
                Name = iFoodOption.name,
                Quantity = iFoodOption.quantity,
                UnitPrice = (decimal)iFoodOption.unitPrice,
                ItemTypeForConsumer = ItemTypeForConsumer.OPTION_COMPLEMENTO,
                LocalId = ObterLocalId(consumerItem, iFoodOption.externalCode)

            };

            //Adicionar ao item principal
            //NA PIZZA MEIO A MEIO, O COMPLEMETO É ADICIONADO A ULTIMO PRODUTO DA LISTA (EX: CALABRESA QUE É SELECIONADO PRIMEIRO)
            var lastPrincipal = consumerItem.SubItens.LastOrDefault(x => x.LocalId.HasValue && x.ItemTypeForConsumer == ItemTypeForConsumer.OPTION_PRINCIPAL);
            // When no principal sub-item with a local id exists yet, including when ObterLocalId
            // returned null for all of them, the complement is attached to the item itself. Where
            // it lands therefore depends on option order.
            if (lastPrincipal != null)
            {
                lastPrincipal.SubItens.Add(item);
            }
            else
            {
                consumerItem.SubItens.Add(item);
            }
        }
        /// <summary>
        /// Adiciona a opção do wizard como observação do último produto do item principal ou do próprio item principal
        /// </summary>
        /// <param name="consumerItem">Item principal</param>
        /// <param name="iFoodOption">option associado ao Item principal</param>
        private void CriarSubItemConsumerWizardOpcoes(Item consumerItem, Responses.Option iFoodOption, ExternalCode externalCodeIfoodOption)
        {
            // The detail code is parsed from the item's iFood ExternalId and is 0 when that id is
            // not numeric. The wizard option's OBSERVACAOCUPOM replaces the iFood option name only
            // when the option belongs to a wizard on that detail code.
            int.TryParse(consumerItem.ExternalId, out int codigoProdutoDetalhe);

            //Obter nome da opção de cupom
            var opcao = _wizardOpcoesRepositorio.Search(o => o.CODIGO == externalCodeIfoodOption.CodigoPK && o.WIZARDPERGUNTAS.WIZARD.Any(w => w.CODIGOPRODUTODETALHE == codigoProdutoDetalhe));
            string observacaoOpcao = opcao?.OBSERVACAOCUPOM ?? iFoodOption.name;

            //Adicionar ao item principal
            var lastPIzzaPrincipal = consumerItem.SubItens.LastOrDefault(x => x.LocalId.HasValue && x.ItemTypeForConsumer != ItemTypeForConsumer.OPTION_COMPLEMENTO && x.ItemTypeForConsumer != ItemTypeForConsumer.CODIGOPRODUTOTIPO_C1);
            // The note goes to the last sub-item that has a local id and is neither a complement
            // nor C1, or to the item itself when there is none. On a sub-item, the first note has
            // no prefix. Later notes go before earlier ones, comma-joined, prefixed "Nx " when the
            // sub-item quantity is above 1. Example: existing "No onion", new "Thin crust",
            // quantity 2 gives "2x Thin crust,No onion".
            if (lastPIzzaPrincipal != null)
            {
                if (lastPIzzaPrincipal.Observations == null)
                    lastPIzzaPrincipal.Observations = observacaoOpcao;
                else
                {
                    var observationToAdd = observacaoOpcao;
                    if (lastPIzzaPrincipal.Quantity > 1)
                        observationToAdd = $"{lastPIzzaPrincipal.Quantity}x {observacaoOpcao}";
                    lastPIzzaPrincipal.Observations = string.Join(",", new[] { observationToAdd, lastPIzzaPrincipal.Observations });
                }
            }
            else
            {
                // On the item itself, an option quantity above 1 prefixes even the first note, and
                // a later note can get a second prefix from the item quantity. Example: option
                // quantity 3, item quantity 2, existing note "X" and new note "Extra" give "2x 3x
                // Extra,X".
                if (iFoodOption.quantity > 1)
                    observacaoOpcao = $"{iFoodOption.quantity}x {observacaoOpcao}";

                if (consumerItem.Observations == null)
                    consumerItem.Observations = observacaoOpcao;
                else
                {
                    var observationToAdd = observacaoOpcao;
                    if (consumerItem.Quantity > 1)
                        observationToAdd = $"{consumerItem.Quantity}x {observacaoOpcao}";
                    consumerItem.Observations = string.Join(",", new[] { observationToAdd, consumerItem.Observations });
                }
            }
        }

        /// <summary>
        /// Caso não consiga integrar o produto
        /// </summary>
        /// <param name="iFoodOption">option associado ao Item principal</param>
        private Item CriarSubItemConsumerErroDeIntegracao(Option iFoodOption)
        {
            // An unmapped sub-item has no LocalId and no ItemTypeForConsumer, and keeps the iFood
            // name, quantity and unit price.
            return new Item
            {
                ExternalId = iFoodOption.id,
                Name = iFoodOption.name,
                Quantity = iFoodOption.quantity,
                UnitPrice = (decimal)iFoodOption.unitPrice,
                LocalId = null
            };
        }

        /// <summary>
        /// Obter o LocalId para o item consumer atual. (Verificar os modelo de preco para pizza no iFood)
        /// </summary>
        /// <param name="externalCode">Externalcode da opção que esta sendo integrada no consumer</param>
        /// <returns></returns>
        private int? ObterLocalId(Item consumerItem, string externalCode)
        {
            int? localId = null;
            // The option code is parsed as an int, so a non-numeric code gives 0, not null. It
            // becomes null in two cases, judged from the stored item: that item has a code but the
            // consumer item found no local match; or it has none, grouping is off, and the
            // consumer item is not a principal. A grouping code is blanked before this runs, so
            // grouping items fall in the second case. Example: stored code present, consumer
            // LocalId 42, option code "7" returns 7.
            int.TryParse(externalCode, out var externalCodeConvertido);
            localId = externalCodeConvertido;

            if (!string.IsNullOrEmpty(getItemIfood?.externalCode) && !consumerItem.LocalId.HasValue
                || (string.IsNullOrEmpty(getItemIfood?.externalCode) && !PermitirItemIfoodAgrupador && consumerItem.ItemTypeForConsumer != ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL))
                localId = null;

            return localId;
        }
        #endregion

        /// <summary>
        /// Converte os itens options no formato ifood antigo em itens REAIS ifood no formato padrão e retorna a lista para integração dos mesmos
        /// </summary>
        /// <param name="iFoodItems"></param>
        /// <param name="iFoodItem"></param>
        private void ConverterOptiomParaItem(IList<Responses.Item> iFoodItems, Responses.Item iFoodItem)
        {
            // Splits an item's options into separate items. Each option that is a Principal or
            // Adicional detail, or has no live detail, starts a new item. Complements, other
            // detail types and wizard codes are appended to the options of the item started last.
            // Such an option that arrives before any item exists starts an item itself.
            PRODUTODETALHE produtoDetalhe = null;

            // With no options, nothing is added, and the caller's loop then builds no items.
            if (iFoodItem.options == null) { return; }

            foreach (var iFoodOption in iFoodItem.options)
            {
                var externalCodeIfoodOption = ExternalCodeBuilder.Create(iFoodOption.externalCode);
                produtoDetalhe = _produtoDetalheRepositorio.SelectFirstOrDeFault(pd => pd.CODIGO == externalCodeIfoodOption.CodigoProdutoDetalhe && !pd.DATADELETE.HasValue);
                if (externalCodeIfoodOption.Tipo != ExternalCodeTipoEnum.Wizard)
                {
                    if (produtoDetalhe == null || (produtoDetalhe?.PRODUTOS?.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Principal || produtoDetalhe?.PRODUTOS?.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Adicional))
                    {
                        //Adicionamos na lista como um item a parte
                        iFoodItems.Add(ConverterOptionIfoodParaItemIfood(iFoodOption, iFoodItem));
                    }
                    else
                    {
                        AdicionarOptionAoUltimoItem(iFoodItems, iFoodOption, iFoodItem);
                    }
                }
                else
                {
                    AdicionarOptionAoUltimoItem(iFoodItems, iFoodOption, iFoodItem);
                }
            }

            //Verificar se o item-mãe
            if (iFoodItem.unitPrice > 0)
            {
                // Only the first generated item absorbs the parent's own price; the other items
                // keep their option prices.
                var itemPrincipal = iFoodItems.FirstOrDefault();
                if (itemPrincipal != null)
                {
                    // Considerar o total price mais o valor unitario do item pai para gerando o total desse item.
                    // Exemplo: (40+5) para exibir no Consumer 22.50
                    var unitPrice = (itemPrincipal.totalPrice + iFoodItem.price) / itemPrincipal.quantity;
                    itemPrincipal.unitPrice = unitPrice;
                }

            }
        }

        /// <summary>
        /// Converter o Option do iFood antigo para o Item Ifood novo
        /// </summary>
        /// <param name="iFoodOption"></param>
        /// <param name="iFoodItem"></param>
        /// <returns></returns>
        private Responses.Item ConverterOptionIfoodParaItemIfood(Option iFoodOption, Responses.Item iFoodItem)
        {
            // The option's quantity is multiplied by the parent's, and totalPrice follows from the
            // option's unit price. Example: option quantity 2 under a parent of quantity 3 at unit
            // price 5 gives quantity 6 and totalPrice 30. Notes, image, addition and scale prices
            // come from the parent. Options start as an empty list so later options can be
            // appended, and optionsPrice 0 makes SubItensPrice 0 downstream.
            return new Responses.Item
            {
                unitPrice = iFoodOption.unitPrice,
                quantity = (iFoodOption.quantity) * iFoodItem.quantity,
                externalCode = iFoodOption.externalCode,
                totalPrice = iFoodOption.unitPrice * (iFoodOption.quantity * iFoodItem.quantity),
                index = iFoodOption.index,
                unit = iFoodOption.unit,
                ean = iFoodOption.ean,
                price = iFoodOption.price,
                observations = iFoodItem.observations,
                imageUrl = iFoodItem.imageUrl,
                name = iFoodOption.name,
                options = new List<Option>(),
                id = iFoodOption.id,
                uniqueId = iFoodItem.uniqueId,
                optionsPrice = 0,
                addition = iFoodItem.addition,
                scalePrices = iFoodItem.scalePrices
            };
        }

        /// <summary>
        /// Adicionar um option "Subitem-Filho" ao ultimo item da lista que é o item-pai dele
        /// </summary>
        /// <param name="iFoodItems"></param>
        /// <param name="iFoodOption"></param>
        /// <param name="iFoodItem"></param>
        private void AdicionarOptionAoUltimoItem(IList<Responses.Item> iFoodItems, Option iFoodOption, Responses.Item iFoodItem)
        {
            // The last item in the list is the one started most recently, and its options list is
            // changed in place. With an empty list, the option becomes the first item.
            var itemIfood = iFoodItems.LastOrDefault();

            if (itemIfood == null)
            {
                Responses.Item iFoodNovo = ConverterOptionIfoodParaItemIfood(iFoodOption, iFoodItem);
                iFoodItems.Add(iFoodNovo);
            }
            else
            {
                itemIfood.options.Add(iFoodOption);
            }
        }

        /// <summary>
        /// Older mapping for one iFood item. It puts the built item at the front of listRetorno and
        /// returns that same list. The parent detail comes from the item code or, for grouping
        /// codes, from the first option or the product's only detail of type 5. Each option then
        /// becomes the parent's name and price, a nested complement, a principal sub-item, a wizard
        /// note, or an unmapped sub-item. Several early exits add an unmapped item and return.
        /// </summary>
        public List<Item> MapearItemIfoodOld(Responses.Item itemIfood, List<Item> listRetorno, ExternalCode itemExternalCode)
        {
            for (var i = 1; i <= 1; i++)
            {
                // SubItensPrice divides optionsPrice by the iFood quantity as a decimal, so the
                // quantity must be non-zero. ItemPrice starts from the unit price.
                var itemConsumer = new Item
                {
                    ExternalId = itemIfood.id,
                    Name = itemIfood.name,
                    Quantity = itemIfood.quantity,
                    ItemPrice = (decimal)itemIfood.unitPrice,
                    SubItensPrice = (decimal)itemIfood.optionsPrice / (decimal)itemIfood.quantity,
                    Observations = itemIfood.observations,
                    SubItens = new List<Item>(),
                    TotalPrice = (decimal)itemIfood.totalPrice
                };

                if (string.IsNullOrEmpty(itemIfood.externalCode))
                {
                    // An item with no code and an empty, non-null options list is returned
                    // unmapped at once. Null options continue, since the null-conditional count is
                    // then null rather than 0.
                    if (itemIfood.options?.Count == 0)
                    {
                        itemConsumer.LocalId = null;
                        listRetorno.Add(itemConsumer);
                        return listRetorno;
                    }
                }

                int? externalCodeInt = itemExternalCode?.CodigoProdutoDetalhe;
                decimal outrosCorrecao = 0;

                // Codes of type CodigoExterno, or codes carrying a legacy code, go straight to the
                // detail lookup. Any other code proceeds only when it is a grouping code; the rest
                // are returned unmapped.
                if (itemExternalCode.Tipo != ExternalCodeTipoEnum.CodigoExterno && string.IsNullOrEmpty(itemExternalCode.ExternalCodeLegado))
                {
                    if (itemExternalCode.Tipo == ExternalCodeTipoEnum.Agrupador)
                    {
                        itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL;

                        // For a grouping item with price 0, the detail code comes from the first
                        // option, whose option then merges into the item below. With a price and
                        // no options, the code comes from the product's detail of type 5.
                        if (itemIfood.price == 0)
                        {
                            externalCodeInt = ExternalCodeBuilder.Create(itemIfood.options?.FirstOrDefault()?.externalCode).CodigoProdutoDetalhe;
                        }
                        else if (itemIfood.options == null)
                        {
                            externalCodeInt = itemExternalCode.CodigoProdutoDetalhe;

                            var produtosDetalhes = _produtoDetalheRepositorio.SearchAll(w => !w.DATADELETE.HasValue && w.PRODUTOS.CODIGOPRODUTOTIPO == 5 && w.CODIGOPRODUTO == externalCodeInt).ToList();


                            if (produtosDetalhes != null)
                            {
                                // Anything other than exactly one such detail leaves the item
                                // unmapped and returns.
                                if (produtosDetalhes.Count() == 1)
                                {
                                    externalCodeInt = produtosDetalhes[0].CODIGO;
                                }
                                else
                                {
                                    itemConsumer.LocalId = null;
                                    listRetorno.Add(itemConsumer);
                                    return listRetorno;
                                }
                            }
                            else
                            {
                                itemConsumer.LocalId = null;
                                listRetorno.Add(itemConsumer);
                                return listRetorno;
                            }
                        }
                        else
                        {
                            externalCodeInt = ExternalCodeBuilder.Create(itemIfood.options?.FirstOrDefault()?.externalCode).CodigoProdutoDetalhe;
                            // With a price and options, the first option supplies the code, and
                            // outrosCorrecao carries the parent's unit price into the first option
                            // processed below.
                            outrosCorrecao = (decimal)itemIfood.unitPrice;
                        }
                    }
                    else
                    {
                        itemConsumer.LocalId = null;
                        listRetorno.Add(itemConsumer);
                        return listRetorno;
                    }
                }

                var codigoProdutoTipo = new int?[] { (int)ProdutoTipo.Principal, (int)ProdutoTipo.Combo, (int)ProdutoTipo.Adicional };

                // The parent must be a live Principal, Combo or Adicional detail with this code;
                // the first row found is used.
                var produtoDetalhePai = _produtoDetalheRepositorio.SearchAll(pd => pd.CODIGO == externalCodeInt && codigoProdutoTipo.Contains(pd.PRODUTOS.CODIGOPRODUTOTIPO) && !pd.DATADELETE.HasValue).FirstOrDefault();

                if (produtoDetalhePai == null)
                {
                    if (externalCodeInt != null || itemIfood.price > 0)
                    {
                        itemConsumer.LocalId = null;
                    }
                }
                else
                {
                    itemConsumer.LocalId = produtoDetalhePai.CODIGO;

                    // A combo parent gets zero quantity and price, and its unit price moves to the
                    // first option through outrosCorrecao. Its zero quantity also keeps it out of
                    // the per-unit repetition at the end, whose loop starts from Quantity. Other
                    // parents keep the iFood quantity and unit price.
                    if (produtoDetalhePai.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Combo)
                    {
                        itemConsumer.Quantity = 0;
                        itemConsumer.UnitPrice = 0;
                        outrosCorrecao = (decimal)itemIfood.unitPrice;
                        //Sabemos como parear com uma nova feature do app (geração de external code para item)
                        i = itemIfood.quantity > 0 ? itemIfood.quantity : 1;
                    }
                    else
                    {
                        itemConsumer.Quantity = itemIfood.quantity;
                        itemConsumer.UnitPrice = (decimal)itemIfood.unitPrice;
                    }

                    itemConsumer.Observations = itemIfood.observations;
                    itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL;

                }

                if (itemIfood.options != null)
                {
                    foreach (var optionI in itemIfood.options)
                    {
                        var subItemFilhoExternalCode = ExternalCodeBuilder.Create(optionI.externalCode);
                        decimal valorUnitario = (decimal)optionI.unitPrice;
                        if (outrosCorrecao > 0)
                        {
                            // The pending correction is spread over the first option's quantity,
                            // taken as at least 1, and then cleared so later options are
                            // unaffected. Example: combo unit price 20 and a first option of
                            // quantity 2 at 5 give 5 + 20/2 = 15.
                            valorUnitario = valorUnitario + (outrosCorrecao / (decimal)Math.Max(optionI.quantity, 1));
                            outrosCorrecao = 0;
                        }

                        if (subItemFilhoExternalCode.CodigoProdutoDetalhe != null)
                        {
                            var produtoPizzaOption = _produtoDetalheRepositorio.Search(pd => pd.CODIGO == subItemFilhoExternalCode.CodigoProdutoDetalhe && !pd.DATADELETE.HasValue);

                            if (produtoPizzaOption != null)
                            {
                                // An option naming the parent detail itself is merged into the
                                // item: its corrected price becomes the item's unit price and its
                                // name is appended to the item's name.
                                if (subItemFilhoExternalCode.CodigoProdutoDetalhe == externalCodeInt && produtoDetalhePai != null)
                                {
                                    itemConsumer.UnitPrice = valorUnitario;
                                    itemConsumer.Name = itemConsumer.Name + " " + optionI.name;
                                }
                                else if (produtoPizzaOption.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Complemento
                                && produtoDetalhePai != null)
                                {
                                    var opcaoComplemento = new Item
                                    {
                                        ExternalId = optionI.id,
                                        Name = optionI.name,
                                        Quantity = optionI.quantity,
                                        UnitPrice = valorUnitario,
                                        LocalId = produtoPizzaOption.CODIGO,
                                        ItemTypeForConsumer = ItemTypeForConsumer.OPTION_COMPLEMENTO
                                    };

                                    // A complement nests under the last sub-item that has a local
                                    // id and is not a complement. Otherwise, unless it lacks a
                                    // code of its own, it is added flat with no local id and the
                                    // option's uncorrected unit price.
                                    var lastPIzzaPrincipal = itemConsumer.SubItens.LastOrDefault(x => x.LocalId.HasValue && x.ItemTypeForConsumer != ItemTypeForConsumer.OPTION_COMPLEMENTO);
                                    if (lastPIzzaPrincipal != null && lastPIzzaPrincipal.SubItens != null)
                                    {
                                        lastPIzzaPrincipal.SubItens.Add(opcaoComplemento);
                                    }
                                    else if (lastPIzzaPrincipal == null && opcaoComplemento.LocalId == null)
                                    {
                                        itemConsumer.SubItens.Add(opcaoComplemento);
                                    }
                                    else
                                    {
                                        itemConsumer.SubItens.Add(new Item { ExternalId = optionI.id, Name = optionI.name, Quantity = optionI.quantity, UnitPrice = (decimal)optionI.unitPrice, LocalId = null });
                                    }
                                }
                                else if (produtoDetalhePai != null)
                                {
                                    // With a parent present, any other detail type becomes a
                                    // principal sub-item. Its ItemPrice uses the uncorrected unit
                                    // price, while UnitPrice carries the correction.
                                    itemConsumer.SubItens.Add(new Item
                                    {
                                        ExternalId = optionI.id,
                                        Name = optionI.name,
                                        Quantity = optionI.quantity,
                                        SubItens = new List<Item>(),
                                        ItemPrice = (optionI.quantity * optionI.unitPrice).ToDecimal(),
                                        UnitPrice = valorUnitario,
                                        LocalId = produtoPizzaOption.CODIGO,
                                        ItemTypeForConsumer = ItemTypeForConsumer.OPTION_PRINCIPAL
                                    });
                                }
                                else if (produtoPizzaOption.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Principal
                                    || produtoPizzaOption.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipo.Adicional)
                                {
                                    // Without a parent, a Principal or Adicional option still
                                    // becomes a sub-item scaled by the item quantity, and the item
                                    // itself is marked invalid with LocalId 0. Example: option
                                    // quantity 2 under an item of quantity 3 gives a sub-item
                                    // quantity of 6.
                                    itemConsumer.SubItens.Add(new Item
                                    {
                                        ExternalId = optionI.id,
                                        Name = optionI.name,
                                        Quantity = (optionI.quantity) * itemConsumer.Quantity,
                                        SubItens = new List<Item>(),
                                        ItemPrice = (optionI.quantity * optionI.unitPrice).ToDecimal(),
                                        UnitPrice = valorUnitario,
                                        LocalId = produtoPizzaOption.CODIGO,
                                        ItemTypeForConsumer = ItemTypeForConsumer.OPTION_PRINCIPAL,
                                    });

                                    itemConsumer.LocalId = 0;
                                    itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.CODIGOPRODUTOTIPO_INVALIDO;
                                }
                                else
                                {
                                    // Other detail types without a parent, and codes with no live
                                    // detail below, become plain sub-items with no local id or
                                    // type.
                                    itemConsumer.SubItens.Add(new Item
                                    {
                                        ExternalId = optionI.id,
                                        Name = optionI.name,
                                        Quantity = optionI.quantity,
                                        UnitPrice = (decimal)optionI.unitPrice
                                    });
                                }
                            }
                            else
                            {
                                itemConsumer.SubItens.Add(new Item
                                {
                                    ExternalId = optionI.id,
                                    Name = optionI.name,
                                    Quantity = optionI.quantity,
                                    UnitPrice = (decimal)optionI.unitPrice
                                });
                            }
                        }
                        else if (subItemFilhoExternalCode.Tipo == ExternalCodeTipoEnum.Wizard && produtoDetalhePai != null)
                        {
                            //Obter nome da opção de cupom
                            var opcao = _wizardOpcoesRepositorio.Search(o => o.CODIGO == subItemFilhoExternalCode.CodigoPK && o.WIZARDPERGUNTAS.WIZARD.Any(w => w.CODIGOPRODUTODETALHE == produtoDetalhePai.CODIGO));
                            // Wizard options are handled only when a parent exists.
                            // OBSERVACAOCUPOM replaces the option name only when the wizard option
                            // belongs to a wizard on the parent detail.
                            string observacaoOpcao = opcao?.OBSERVACAOCUPOM ?? optionI.name;

                            //Adicionar ao item principal
                            var lastPIzzaPrincipal = itemConsumer.SubItens.LastOrDefault(x => x.LocalId.HasValue && x.ItemTypeForConsumer != ItemTypeForConsumer.OPTION_COMPLEMENTO);
                            if (lastPIzzaPrincipal != null)
                            {
                                // Under a principal sub-item, the cup observation is joined to the
                                // ones before it. The quantity prefix applies only when the note
                                // goes on the parent item.
                                lastPIzzaPrincipal.Observations = lastPIzzaPrincipal.Observations == null ? observacaoOpcao : string.Join(",", new[] { observacaoOpcao, lastPIzzaPrincipal.Observations });
                            }
                            else
                            {
                                // On the item itself, the option quantity prefixes the note when
                                // above 1, and new notes go before earlier ones. Example: quantity
                                // 2, existing "A" and new "B" give "2x B,A".
                                if (optionI.quantity > 1)
                                    observacaoOpcao = $"{optionI.quantity}x {observacaoOpcao}";

                                if (itemConsumer.Observations == null)
                                    itemConsumer.Observations = observacaoOpcao;
                                else
                                    itemConsumer.Observations = string.Join(",", new[] { observacaoOpcao, itemConsumer.Observations });
                            }
                        }
                        else
                        {
                            itemConsumer.SubItens.Add(new Item
                            {
                                ExternalId = optionI.id,
                                Name = optionI.name,
                                Quantity = optionI.quantity,
                                UnitPrice = (decimal)optionI.unitPrice
                            });
                        }
                    }
                }

                // The built item goes to the front of listRetorno, ahead of any items the caller
                // put there.
                listRetorno.Insert(0, itemConsumer);
            }

            if (itemExternalCode.Tipo != ExternalCodeTipoEnum.Agrupador)
            {
                if (itemIfood.quantity > 1)
                {
                    // Except for grouping items, an iFood quantity above 1 repeats every principal
                    // item in the list, including ones the caller passed in. Each becomes
                    // references to one object with Quantity 1, inserted from position 1 onward.
                    // Example: the new item at index 0 with Quantity 3 also appears at indexes 1
                    // and 2.
                    foreach (var itemPrincipal in listRetorno.Where(x => x.ItemTypeForConsumer == ItemTypeForConsumer.CODIGOPRODUTOTIPO_PRINCIPAL).ToList())
                    {
                        for (int i = (int)itemPrincipal.Quantity, lastInserted = 1; lastInserted < i; lastInserted++)
                        {
                            itemPrincipal.Quantity = 1;
                            listRetorno.Insert(lastInserted, itemPrincipal);
                        }
                    }
                }
            }



            return listRetorno;
        }
    }
}
