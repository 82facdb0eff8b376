/*
 * Converts a delivery-platform order (OrderInfo with its tree of OrderItem) into the consumer
 * PedidoModel, and then stores that result as an OrderIntegration record.
 * ConverterPedidoDidiEmPedidoConsumer resolves the customer, address and payment through
 * IConsumerDataService and DidiFunctions, and hands every OrderItem to MapearItemDidi.
 * MapearItemDidi handles items whose external code is Padrao by matching their sub-items against
 * PRODUTODETALHE rows (size parts, complements, leftovers). It routes every other item, and each
 * leftover option, to DidiParaConsumerProdutoPadrao, which classifies direct sub-items through the
 * rules built by FuncoesSubitem. A top-level item or direct sub-item left with a null LocalId is
 * later written by CriarPedido as a fault item for review, so LocalId is the signal passed between
 * the two stages.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using SponsorshipValue = DeliveryIntegration.Domain.Models.SponsorshipValue;
using Method = DeliveryIntegration.Domain.Models.Method;
using Benefit = DeliveryIntegration.Domain.Models.Benefit;
using Total = DeliveryIntegration.Domain.Models.Total;
using Payments = DeliveryIntegration.Domain.Models.Payments;
using Merchant = DeliveryIntegration.Domain.Models.Merchant;
using DeliveryAddress = DeliveryIntegration.Domain.Models.DeliveryAddress;
using Customer = DeliveryIntegration.Domain.Models.Customer;
using Coordinates = DeliveryIntegration.Domain.Models.Coordinates;
using Cash = DeliveryIntegration.Domain.Models.Cash;
using Card = DeliveryIntegration.Domain.Models.Card;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Service.Didi.Services;
using DeliveryIntegration.Service.Didi.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace DeliveryIntegration.Service.Didi
{
    /// <summary>
    /// Instances carry state across calls through PermitirItemDidiAgrupador. That flag is read on
    /// every call to DidiParaConsumerProdutoPadrao, including the calls MapearItemDidi makes for
    /// leftover options.
    /// </summary>
    public class DidiDataService : DidiBaseService, IDidiDataService
    {
        /// <summary>
        /// Used for customer and address lookup, for the payment-method lookup when the mapping
        /// gives no local id, and for AdicionarQuantidadeDeItens on each converted item list.
        /// </summary>
        private readonly IConsumerDataService _consumerDataService;
        /// <summary>
        /// Receives the finished OrderIntegration in CriarPedido. Its events, fault items and JSON
        /// are all attached to that object before the single Insert call.
        /// </summary>
        protected readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        protected readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        protected readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio;

        // Cadastro // Principais dados de cada loja
        private readonly IClienteIntegracaoRepositorio _clienteIntegracaoRepositorio;
        private readonly IContatoRepositorio _contatoRepositorio;
        private readonly IFormaPagamentoRepositorio _formaPagamentoRepositorio;
        private readonly IEnderecoRepositorio _enderecoRepositorio;
        private readonly IProdutoRepositorio _produtoRepositorio;
        /// <summary>
        /// This is the catalogue repository that the item mapping here queries. Items and sub-items
        /// are matched against PRODUTODETALHE rows by code, and rows with DATADELETE set are always
        /// skipped.
        /// </summary>
        private readonly IProdutoDetalheRepositorio _produtoDetalheRepositorio;
        private readonly IComboItemOpcaoRepositorio _comboItemOpcaoRepositorio;
        private readonly IComboItemRepositorio _comboItemRepositorio;
        private readonly IWizardRepositorio _wizardRepositorio;
        private readonly IWizardPerguntasRepositorio _wizardPerguntasRepositorio;
        /// <summary>
        /// Queried by CriarSubItemConsumerWizardOpcoes to get the coupon text of a wizard option.
        /// </summary>
        private readonly IWizardOpcoesRepositorio _wizardOpcoesRepositorio;        
        private readonly IFormaPagamentoPrazoRepositorio _formaPagamentoPrazoRepositorio;
        private readonly IOperadoraCartaoRepositorio _operadoraCartaoRepositorio;
        protected readonly IOrderShippingRepositorio _orderShippingRepositorio;
        protected readonly IDeliveryHubProviderRepositorio _deliveryHubProviderRepositorio;
        private OrderItem getItemDidi { get; set; }
        /// <summary>
        /// When true, DidiParaConsumerProdutoPadrao clears the identifiers of every item it
        /// receives, just as it does for items whose external code is Agrupador. Those items
        /// therefore come out with a null ExternalId.
        /// </summary>
        public bool PermitirItemDidiAgrupador { get; set; }
        /// <summary>
        /// Every repository is created from the factory once per instance. The _logger used below
        /// is not declared here; it comes from the base constructor call.
        /// </summary>
        public DidiDataService(ILogger logger, IDHRepositoryFactory repFactory, IConsumerDataService consumerDataService) : base(logger)
        {
            _consumerDataService = consumerDataService;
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

        //REFATORADO
        public IList<DeliveryIntegration.Domain.Models.Item> DidiParaConsumerProdutoPadrao(OrderItem itemDidi)
        {
            getItemDidi = itemDidi;
            var itensToConvert = new List<OrderItem> { itemDidi };
            IList<DeliveryIntegration.Domain.Models.Item> consumerItems = new List<DeliveryIntegration.Domain.Models.Item>();
            // The code is read from AppExternalId first. When the builder returns null, it is
            // built from AppItemId instead. The same two-step lookup is repeated for items and
            // sub-items throughout this class.
            var itemExternalCode = Didi.Utils.ExternalCodeBuilder2.Create(itemDidi.AppExternalId);
            if (itemExternalCode == null) itemExternalCode = itemDidi.AppItemId.Create();

            // This clears the identifiers on the caller's own OrderItem object before
            // CriarItemConsumer copies them. The converted item therefore gets a null ExternalId,
            // and the cleared values stay on the source item after the call.
            if (PermitirItemDidiAgrupador || (itemExternalCode != null && itemExternalCode.Tipo == ExternalCodeTipoEnum.Agrupador))
            {
                itemDidi.AppExternalIdJson = null;
                itemDidi.AppItemId = null;
            }

            // The list only ever holds the one item passed in, so each call returns a single
            // converted item. Only that item's direct sub-items are examined; deeper SubItemList
            // levels are not visited here.
            foreach (var item in itensToConvert)
            {
                DeliveryIntegration.Domain.Models.Item consumerItem = CriarItemConsumer(item);
                foreach (var subItem in item.SubItemList ?? Enumerable.Empty<OrderItem>())
                {
                    // The rules come in priority order, and Find evaluates their conditions one by
                    // one, stopping at the first true one. Catalogue type 1 or 5 becomes a half,
                    // type 3 a complement, and otherwise a WizardOpcao code becomes observation
                    // text. If building the rules threw (giving a null list) or no condition is
                    // true, the sub-item falls through to an error sub-item.
                    var func = FuncoesSubitem(consumerItem, subItem)?.Find(a => a.Item1());
                    if (func?.Item2 != null)
                    {
                        func?.Item2();
                        continue;
                    }
                    // With a null LocalId, this sub-item sits directly under a top-level item, so
                    // CriarPedido later records it as a fault item.
                    consumerItem.SubItens.Add(CriarSubItemConsumerErroDeIntegracao(subItem));
                }
                // Inserting at Count appends to the end of the list.
                consumerItems.Insert(consumerItems.Count, consumerItem);
            }
            _consumerDataService.AdicionarQuantidadeDeItens(consumerItems);
            return consumerItems.OrderBy(x => x.Name).ToList();
        }

        //REFATORADO
        private List<(Func<bool> Condition, Action Builder)> FuncoesSubitem(DeliveryIntegration.Domain.Models.Item consumerItem, OrderItem didiOption)
        {
            // The catalogue row is fetched once, here, while the conditions read it later. The try
            // covers only the code lookup and the query that build the list. The conditions and
            // builders run afterwards in the caller, outside this try.
            try
            {
                var externalCodeDidiOption = Didi.Utils.ExternalCodeBuilder2.Create(didiOption.AppExternalId);
                if (externalCodeDidiOption == null) externalCodeDidiOption = didiOption.AppItemId.Create();
                // Only a row whose CODIGO equals the code's CodigoProdutoDetalhe is matched. A
                // missing row makes the first two conditions false through the null-conditional
                // chain.
                var optionProduto = _produtoDetalheRepositorio.SelectFirstOrDeFault
                    (c => c.CODIGO == externalCodeDidiOption.CodigoProdutoDetalhe && !c.DATADELETE.HasValue);

                // Order matters: a sub-item whose row has type 1 or 5 is treated as a product half
                // even when its code is also WizardOpcao. The wizard rule applies only when no
                // type 1, 3 or 5 row was found.
                var funcoes = new List<(Func<bool> Condition, Action Builder)>
                {
                    (()=> { return optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO == 1 || optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO == 5; }, ()
                    => { CriarSubItemConsumerProduto(consumerItem, didiOption);return; }),
                    (()=> optionProduto?.PRODUTOS?.CODIGOPRODUTOTIPO == 3, ()
                    => { CriarSubItemConsumerComplemento(consumerItem, didiOption);return; }),
                    (()=> externalCodeDidiOption.Tipo == ExternalCodeTipoEnum.WizardOpcao, ()
                    => { CriarSubItemConsumerWizardOpcoes(consumerItem, didiOption, externalCodeDidiOption);return; })
                };
                return funcoes;
            }
            catch (Exception) { return null; }
        }

        //REFATORADO
        private DeliveryIntegration.Domain.Models.Item CriarItemConsumer(OrderItem didiItem)
        {
            var externalCodeDidiItem = Didi.Utils.ExternalCodeBuilder2.Create(didiItem.AppExternalId);
            if (externalCodeDidiItem == null) externalCodeDidiItem = didiItem.AppItemId.Create();
            PRODUTODETALHE optionPD = null;
            if (externalCodeDidiItem?.CodigoProdutoDetalhe != null)
            {
                // A row matches either by its own CODIGO or by CODIGOPRODUTO equal to CodigoPK,
                // limited to types 1, 4 and 5 and not deleted. The first match supplies LocalId as
                // its CODIGO. Without a CodigoProdutoDetalhe, no query runs and LocalId stays
                // null, which makes a fault item.
                optionPD = _produtoDetalheRepositorio.SelectFirstOrDeFault
                    (c => (c.CODIGO == externalCodeDidiItem.CodigoProdutoDetalhe || c.CODIGOPRODUTO == externalCodeDidiItem.CodigoPK)
                    && (c.PRODUTOS.CODIGOPRODUTOTIPO == 1 || c.PRODUTOS.CODIGOPRODUTOTIPO == 4 || c.PRODUTOS.CODIGOPRODUTOTIPO == 5)
                    && !c.DATADELETE.HasValue);
            }
            // SubItensPrice is what the total holds beyond unit price times amount. For example,
            // TotalPrice 50, Amount 2 and SkuPrice 20 give ItemPrice 40 and SubItensPrice 10. The
            // type test yields Pizza only when a row exists with type exactly 4. No row, or type 1
            // or 5, gives Adicional, because a null type compares as not equal to 4.
            return new DeliveryIntegration.Domain.Models.Item
            {
                ExternalId = didiItem.AppItemId,
                Name = didiItem.Name,
                Quantity = didiItem.Amount,
                UnitPrice = didiItem.SkuPrice,
                ItemPrice = didiItem.SkuPrice * didiItem.Amount,
                SubItensPrice = didiItem.TotalPrice - (didiItem.Amount * didiItem.SkuPrice),
                Observations = didiItem.Remark,
                SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                TotalPrice = didiItem.TotalPrice,
                ItemTypeForConsumer = ((!(optionPD?.PRODUTOS?.CODIGOPRODUTOTIPO != 4)) ? ItemTypeForConsumer.Pizza : ItemTypeForConsumer.Adicional),
                LocalId = optionPD?.CODIGO
            };
        }

        //REFATORADO
        private void CriarSubItemConsumerProduto(DeliveryIntegration.Domain.Models.Item consumerItem, OrderItem didiOption)
        {
            var externalCodeDidiOption = Didi.Utils.ExternalCodeBuilder2.Create(didiOption.AppExternalId);
            if (externalCodeDidiOption == null) externalCodeDidiOption = didiOption.AppItemId.Create();
            // A half takes its LocalId straight from the external code, not from the catalogue row
            // found in FuncoesSubitem. SubItensPrice follows the same rule as in
            // CriarItemConsumer: TotalPrice 12, Amount 1 and SkuPrice 10 give 2.
            var subItem = new DeliveryIntegration.Domain.Models.Item
            {
                ExternalId = didiOption.AppItemId,
                Name = didiOption.Name,
                Quantity = didiOption.Amount,
                SubItensPrice = didiOption.TotalPrice - didiOption.Amount * didiOption.SkuPrice,
                ItemPrice = didiOption.SkuPrice * didiOption.Amount,
                UnitPrice = didiOption.SkuPrice,
                SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                ItemTypeForConsumer = ItemTypeForConsumer.Metade,
                LocalId = externalCodeDidiOption.CodigoProdutoDetalhe
            };
            // When this half has a LocalId, complement and wizard sub-items that follow it in the
            // source list attach to it. Both of those builders look up the last matching entry in
            // SubItens.
            consumerItem.SubItens.Add(subItem);
        }

        //REFATORADO
        private void CriarSubItemConsumerComplemento(DeliveryIntegration.Domain.Models.Item consumerItem, OrderItem didiOption)
        {
            var externalCodeDidiOption = Didi.Utils.ExternalCodeBuilder2.Create(didiOption.AppExternalId);
            if (externalCodeDidiOption == null) externalCodeDidiOption = didiOption.AppItemId.Create();
            // A complement carries only Quantity and UnitPrice; no ItemPrice or SubItensPrice is
            // set.
            var subItem = new DeliveryIntegration.Domain.Models.Item
            {
                ExternalId = didiOption.AppItemId,
                Name = didiOption.Name,
                Quantity = didiOption.Amount,
                UnitPrice = didiOption.SkuPrice,
                ItemTypeForConsumer = ItemTypeForConsumer.Complemento,
                SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                LocalId = externalCodeDidiOption.CodigoProdutoDetalhe
            };
            // Sub-items are handled in source order, so a complement nests under the most recent
            // half that has a LocalId. For example, half A, complement X, half B, complement Y
            // puts X under A and Y under B. With no earlier half, the complement sits directly
            // under the item.
            var lastHalf = consumerItem.SubItens.LastOrDefault(x => x.LocalId.HasValue && x.ItemTypeForConsumer == ItemTypeForConsumer.Metade);
            if (lastHalf != null)
                lastHalf.SubItens.Add(subItem);
            else
                consumerItem.SubItens.Add(subItem);
        }

        private void CriarSubItemConsumerWizardOpcoes(
            DeliveryIntegration.Domain.Models.Item consumerItem,
            OrderItem didiOption,
            DeliveryIntegration.Domain.Models.ExternalCode externalCodeDidiOption)
        {
            // The parent's ExternalId is the source AppItemId. If it is not an integer, TryParse
            // leaves 0, and the lookup below can then only match a wizard tied to detail code 0.
            int.TryParse(consumerItem.ExternalId, out int codigoProdutoDetalhe);
            // The coupon text comes from the wizard option whose CODIGO equals CodigoPK and which
            // belongs, through its question, to a wizard for that product detail. With no such
            // option, or a null OBSERVACAOCUPOM, the option's own Name is used.
            string observacaoCupom = _wizardOpcoesRepositorio
                .Search(o => o.CODIGO == externalCodeDidiOption.CodigoPK
                    && o.WIZARDPERGUNTAS.WIZARD.Any(w => w.CODIGOPRODUTODETALHE == codigoProdutoDetalhe))
                ?.OBSERVACAOCUPOM
                ?? didiOption.Name;

            // Of the sub-items this class adds, only a half built by CriarSubItemConsumerProduto
            // with a LocalId qualifies here. Complements are excluded, and error sub-items have no
            // LocalId.
            var lastHalf = consumerItem.SubItens.LastOrDefault(x =>
                x.LocalId.HasValue &&
                x.ItemTypeForConsumer != ItemTypeForConsumer.Complemento &&
                x.ItemTypeForConsumer != ItemTypeForConsumer.OpcionalPizza);

            if (lastHalf != null)
            {
                // On a half, the option's Name replaces any earlier observation, and neither the
                // coupon text nor Amount is used. Two options after the same half therefore leave
                // only the second one.
                lastHalf.Observations = didiOption.Name;
            }
            else
            {
                // With no half, the coupon text gets an amount prefix and goes in front of any
                // existing observations. For example, Amount 2, text Extra and existing no onion
                // give 2x Extra,no onion.
                if (didiOption.Amount > 1)
                    observacaoCupom = $"{didiOption.Amount}x {observacaoCupom}";
                if (consumerItem.Observations == null)
                    consumerItem.Observations = observacaoCupom;
                else
                    consumerItem.Observations = string.Join(",", observacaoCupom, consumerItem.Observations);
            }
        }

        //REFATORADO
        private DeliveryIntegration.Domain.Models.Item CriarSubItemConsumerErroDeIntegracao(OrderItem didiOption)
        {
            // A null LocalId is the marker CriarPedido uses to record this entry as a fault item.
            return new DeliveryIntegration.Domain.Models.Item
            {
                ExternalId = didiOption.AppItemId,
                Name = didiOption.Name,
                Quantity = didiOption.Amount,
                UnitPrice = didiOption.SkuPrice,
                LocalId = null
            };
        }

        /// <summary>
        /// Recursively extracts all external product codes from a DIDI item and its entire sub-tree.
        /// A sub-option may itself carry nested children; this method walks the tree to collect
        /// every CodigoProdutoDetalhe found at any depth.
        /// </summary>
        private IEnumerable<int> GetAllExternalCodes(OrderItem subItem)
        {
            var externalCodes = new List<int>();

            // A code is taken from AppExternalId only when its ProductId is present, otherwise
            // from AppItemId. A missing CodigoProdutoDetalhe counts as 0 and is dropped by the
            // positive check. The result lists parents before their children and may contain
            // repeats.
            var codigo = subItem.AppExternalId?.ProductId != null
                ? ExternalCodeBuilder2.Create(subItem.AppExternalId).CodigoProdutoDetalhe ?? 0
                : subItem.AppItemId.Create().CodigoProdutoDetalhe ?? 0;

            if (codigo > 0)
                externalCodes.Add(codigo);

            if (subItem.SubItemList != null && subItem.SubItemList.Any())
            {
                foreach (var child in subItem.SubItemList)
                    externalCodes.AddRange(GetAllExternalCodes(child));
            }

            return externalCodes;
        }

        /// <summary>
        /// Searches a list of DIDI sub-items (at any depth) for an item whose resolved
        /// CodigoProdutoDetalhe matches <paramref name="complementoCodigo"/>.
        /// Returns null if no match is found anywhere in the tree.
        /// </summary>
        private OrderItem FindComplementoInHierarchy(IEnumerable<OrderItem> subItems, int complementoCodigo)
        {
            // The search is depth-first in list order: each item is checked before its own
            // children, and its children before the next sibling. When a code occurs twice in the
            // tree, the first one met wins.
            foreach (var subItem in subItems)
            {
                var codigo = subItem.AppExternalId?.ProductId != null
                    ? ExternalCodeBuilder2.Create(subItem.AppExternalId).CodigoProdutoDetalhe ?? 0
                    : subItem.AppItemId.Create().CodigoProdutoDetalhe ?? 0;

                if (codigo == complementoCodigo)
                    return subItem;

                if (subItem.SubItemList != null && subItem.SubItemList.Any())
                {
                    var nested = FindComplementoInHierarchy(subItem.SubItemList, complementoCodigo);
                    if (nested != null) return nested;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the consumer-tree item that corresponds to the direct DIDI parent of
        /// <paramref name="targetSubItem"/>, preserving the 2-level hierarchy
        /// (middle-level items must become SubItens of their parent, not siblings).
        /// Returns null when the DIDI parent is the root item and no conversion is needed.
        /// </summary>
        private DeliveryIntegration.Domain.Models.Item FindParentInConsumerHierarchy(
            DeliveryIntegration.Domain.Models.Item itemConsumer,
            OrderItem rootDidiItem,
            OrderItem targetSubItem)
        {
            // When the target sits directly under the root, the root itself comes back here.
            // FindCorrespondingConsumerItem then matches it to itemConsumer, whose ExternalId was
            // copied from the root's AppItemId. A null result means the target's AppItemId is not
            // found under any item of the tree.
            var didiParent = FindParentInDidiHierarchy(rootDidiItem, targetSubItem);
            if (didiParent == null) return null; // root IS direct parent — no re-parenting needed
            // For a deeper target, this looks for the consumer entry whose ExternalId equals the
            // source parent's AppItemId. A null result here sends the complement to the top item
            // in MapearItemDidi.
            return FindCorrespondingConsumerItem(itemConsumer, didiParent);
        }

        private OrderItem FindParentInDidiHierarchy(OrderItem currentDidiItem, OrderItem targetSubItem)
        {
            // Parents are matched by AppItemId, not by object reference, so items sharing an
            // AppItemId are treated as the same. The first parent in depth-first order is
            // returned.
            if (currentDidiItem.SubItemList != null &&
                currentDidiItem.SubItemList.Any(si => si.AppItemId == targetSubItem.AppItemId))
                return currentDidiItem;

            foreach (var child in currentDidiItem.SubItemList ?? Enumerable.Empty<OrderItem>())
            {
                var found = FindParentInDidiHierarchy(child, targetSubItem);
                if (found != null) return found;
            }
            return null;
        }

        private DeliveryIntegration.Domain.Models.Item FindCorrespondingConsumerItem(
            DeliveryIntegration.Domain.Models.Item currentConsumerItem,
            OrderItem didiItemToFind)
        {
            // ExternalId is compared to AppItemId by value, and the current entry is checked
            // before its children. The part copies built by MapearItemDidi all share one
            // ExternalId, so the first copy is the one returned.
            if (currentConsumerItem.ExternalId == didiItemToFind.AppItemId)
                return currentConsumerItem;

            foreach (var child in currentConsumerItem.SubItens)
            {
                var found = FindCorrespondingConsumerItem(child, didiItemToFind);
                if (found != null) return found;
            }
            return null;
        }

        //REFATORADO
        public List<DeliveryIntegration.Domain.Models.Item> MapearItemDidi(OrderItem itemDidi)
        {
            List<DeliveryIntegration.Domain.Models.Item> itens = new List<DeliveryIntegration.Domain.Models.Item>();
            var itemExternalCode = Didi.Utils.ExternalCodeBuilder2.Create(itemDidi.AppExternalId);
            if (itemExternalCode == null) itemExternalCode = itemDidi.AppItemId.Create();

            // Only Padrao codes go through the catalogue matching below. Any other type, or no
            // code at all, is converted by DidiParaConsumerProdutoPadrao instead.
            if (itemExternalCode?.Tipo == ExternalCodeTipoEnum.Padrao)
            {
                var quantity = itemDidi.Amount > 0 ? itemDidi.Amount : 1;
                // One consumer item is built per unit when a size part is found locally, so Amount
                // 3 yields three entries; otherwise a single entry carries the full Amount as its
                // Quantity. A non-positive Amount is treated as 1.
                for (int iQuantity = 1; iQuantity <= quantity; iQuantity++)
                {
                    // A fresh entry is built on each pass. Quantity, ItemPrice and TotalPrice
                    // start from the full source Amount even when one entry is emitted per unit.
                    var itemConsumer = new DeliveryIntegration.Domain.Models.Item
                    {
                        ExternalId = itemDidi.AppItemId,
                        Name = itemDidi.Name,
                        Quantity = itemDidi.Amount,
                        ItemPrice = (itemDidi.Amount * itemDidi.SkuPrice),
                        Observations = itemDidi.Remark,
                        SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                        TotalPrice = itemDidi.TotalPrice,
                        ImageUrl = "",
                        ItemTypeForIfood = "",
                    };
                    // Without AppExternalId nothing can be matched. A single entry with a null
                    // LocalId is returned at once, whatever the Amount, and CriarPedido will
                    // record it as a fault item.
                    if (itemDidi.AppExternalId == null)
                    {
                        itemConsumer.LocalId = null;
                        itens.Add(itemConsumer);
                        return itens;
                    }
                    // Codes come only from direct sub-items priced above zero, but from each one's
                    // whole subtree, and duplicates are removed. A null SubItemList ends the
                    // method with one unmatched entry, as above.
                    var externalsCodesList = itemDidi.SubItemList?.Where(si => si.SkuPrice > 0).SelectMany(si => GetAllExternalCodes(si)).Distinct().ToList();
                    if (externalsCodesList == null)
                    {
                        itemConsumer.LocalId = null;
                        itens.Add(itemConsumer);
                        return itens;
                    }
                    // Each pass loads the non-deleted rows for those codes and splits them three
                    // ways. Size parts are type 5 rows whose CODIGOPRODUTOTAMANHO equals the
                    // item's CodigoPK. Complements are type 3 rows. Every other row, including a
                    // type 5 row for another size, is invalid.
                    var produtoDetalheList = _produtoDetalheRepositorio.SearchAll(pd => externalsCodesList.Contains(pd.CODIGO) && !pd.DATADELETE.HasValue).ToList();
                    var porTamanhoList = produtoDetalheList.Where(p => p.PRODUTOS.CODIGOPRODUTOTIPO == 5 && p.CODIGOPRODUTOTAMANHO == itemExternalCode.CodigoPK);
                    var complementoList = produtoDetalheList.Where(p => p.PRODUTOS.CODIGOPRODUTOTIPO == 3);
                    var invalidList = produtoDetalheList.Where(p => !porTamanhoList.Contains(p) && !complementoList.Contains(p));

                    // This sums the Amount of the direct sub-items whose code is a size part. Two
                    // halves of Amount 1 give 2, while one part of Amount 1 gives 1. Deeper
                    // sub-items do not count.
                    var qtdPortamanho = itemDidi.SubItemList?.Where(si => porTamanhoList.Select(t => t.CODIGO).Contains(si.AppExternalId?.ProductId != null ? ExternalCodeBuilder2.Create(si.AppExternalId).CodigoProdutoDetalhe ?? 0 : si.AppItemId.Create().CodigoProdutoDetalhe ?? 0)).Sum(si => si.Amount);
                    // LocalId starts each pass as null and is set only by a size part, so with no
                    // parts the entry stays unmatched.
                    itemConsumer.LocalId = null;
                    foreach (var parte in porTamanhoList)
                    {
                        itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.Padrao;
                        // The first direct sub-item carrying this part's code supplies the name,
                        // amount and prices for the part.
                        var subItemOption = itemDidi.SubItemList.FirstOrDefault(si => (si.AppExternalId?.ProductId != null ? ExternalCodeBuilder2.Create(si.AppExternalId).CodigoProdutoDetalhe ?? 0 : si.AppItemId.Create().CodigoProdutoDetalhe ?? 0) == parte.CODIGO);
                        // With more than one part unit, the entry becomes a split item. The first
                        // part gives it a LocalId and zeroes its own Quantity and UnitPrice, and
                        // each unit is then added as a sub-item.
                        if (qtdPortamanho > 1 && qtdPortamanho > 1)
                        {
                            if (itemConsumer.LocalId == null)
                            {
                                itemConsumer.LocalId = parte.CODIGO;
                                itemConsumer.Quantity = 0;
                                itemConsumer.UnitPrice = 0;
                            }
                            // A part sub-item with Amount 1 is recounted across all direct
                            // sub-items with the same code. Two separate sub-items for one flavour
                            // therefore give two copies.
                            int amount = subItemOption.Amount;
                            if (amount == 1)
                                amount = itemDidi.SubItemList.Where(si => (si.AppExternalId?.ProductId != null ? ExternalCodeBuilder2.Create(si.AppExternalId).CodigoProdutoDetalhe ?? 0 : si.AppItemId.Create().CodigoProdutoDetalhe ?? 0) == parte.CODIGO).Sum(q => q.Amount);
                            for (int iAmount = 0; iAmount < amount; iAmount++)
                            {
                                // Each copy gets the fraction 1/qtdPortamanho and a unit price
                                // scaled back to a whole item. With qtdPortamanho 2 and a part
                                // with SkuPrice 30 at Amount 1, Quantity is 0.5, UnitPrice is 60,
                                // and Addition is TotalPrice minus 60.
                                itemConsumer.SubItens.Add(new()
                                {
                                    ExternalId = subItemOption.AppItemId,
                                    Name = subItemOption.Name,
                                    // A PARTIR DAQUI SEGUE O CÓDIGO PADRÃO, NÃO EH DO DIDI - INICIO 
                                    Quantity = (new decimal(1) / qtdPortamanho).ToDecimalRound(4).GetValueOrDefault(),
                                    UnitPrice = (subItemOption.SkuPrice / subItemOption.Amount * qtdPortamanho).ToDecimalRound(2).GetValueOrDefault(),
                                    Addition = (subItemOption.TotalPrice - (subItemOption.SkuPrice / subItemOption.Amount * qtdPortamanho)).ToDecimalRound(2).GetValueOrDefault(),
                                    // A PARTIR DAQUI SEGUE O CÓDIGO PADRÃO, NÃO EH DO DIDI - FIM
                                    LocalId = parte.CODIGO,
                                    ItemTypeForConsumer = ItemTypeForConsumer.Padrao,
                                    SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                                    ItemTypeForIfood = "",
                                });
                            }
                        }
                        else
                        {
                            // With a single part unit, the entry itself takes the part's code,
                            // name, amount and price. Any later part in this loop overwrites these
                            // values.
                            itemConsumer.LocalId = parte.CODIGO;
                            itemConsumer.Name = subItemOption.Name;
                            itemConsumer.Quantity = subItemOption.Amount;
                            itemConsumer.UnitPrice = subItemOption.SkuPrice;
                            itemConsumer.ItemTypeForConsumer = ItemTypeForConsumer.Padrao;
                            itemConsumer.ItemTypeForIfood = "";
                        }
                    }

                    if (string.IsNullOrEmpty(itemConsumer.Observations))
                        itemConsumer.Observations = "";     // ADICIONADO PARA NAO DEIXAR NULO
                    else if (!string.IsNullOrEmpty(itemDidi.Remark) && string.IsNullOrEmpty(itemConsumer.Observations))
                        itemConsumer.Observations += $", {itemDidi.Remark}";

                    // Complements are placed after the parts, so the part copies already exist as
                    // possible parents. Each catalogue complement is placed once, at the first
                    // matching source sub-item found anywhere in the tree.
                    foreach (var complemento in complementoList)
                    {
                        var complementoOption = FindComplementoInHierarchy(itemDidi.SubItemList, complemento.CODIGO);
                        if (complementoOption != null)
                        {
                            var parent = FindParentInConsumerHierarchy(itemConsumer, itemDidi, complementoOption);
                            var newItem = new DeliveryIntegration.Domain.Models.Item
                            {
                                ExternalId = complementoOption.AppItemId,
                                Name = complementoOption.Name,
                                Quantity = complementoOption.Amount,
                                UnitPrice = complementoOption.SkuPrice,
                                LocalId = complemento.CODIGO,
                                ItemTypeForConsumer = ItemTypeForConsumer.Complemento,
                                SubItens = new List<DeliveryIntegration.Domain.Models.Item>()
                            };
                            // A complement found under a part lands under the first consumer copy
                            // of that part. One found directly under the root lands on
                            // itemConsumer.
                            if (parent != null)
                                parent.SubItens.Add(newItem);
                            else
                            {
                                itemConsumer.SubItens.Add(newItem);
                                _logger?.WriteError($"Complemento {complemento.CODIGO} adicionado como item geral. " +
                                    $"Pai não encontrado (99 Food AppItemId: {complementoOption.AppItemId})");
                            }
                        }
                    }

                    // Leftover options are direct sub-items, whatever their price, whose id is not
                    // already a LocalId among itemConsumer's sub-items, and which have no loaded
                    // row or only an invalid one. The id here is ProductId, or AppItemId, parsed
                    // as an integer, not the code from ExternalCodeBuilder2.
                    var wizardOpcoesList = itemDidi.SubItemList?.Where(opt => !itemConsumer.SubItens.Any(si => si.LocalId == (opt.AppExternalId?.ProductId != null ? opt.AppExternalId.ProductId.ToInt32OrNull() : opt.AppItemId.ToInt32OrNull())) && (!produtoDetalheList.Any(pd => pd.CODIGO == (opt.AppExternalId?.ProductId != null ? opt.AppExternalId.ProductId.ToInt32OrNull() : opt.AppItemId.ToInt32OrNull())) || invalidList.Any(pd => pd.CODIGO == (opt.AppExternalId?.ProductId != null ? opt.AppExternalId.ProductId.ToInt32OrNull() : opt.AppItemId.ToInt32OrNull()))))?.ToList();

                    foreach (var opt in wizardOpcoesList)
                    {
                        // Each leftover is converted on its own through
                        // DidiParaConsumerProdutoPadrao, and its result goes into the output as a
                        // separate top-level entry ahead of itemConsumer. When one entry is built
                        // per unit this runs on every pass, so the leftovers are repeated once per
                        // unit.
                        var consumerItems = DidiParaConsumerProdutoPadrao(opt);
                        if (consumerItems != null && consumerItems.Count > 0)
                        {
                            itens.AddRange(consumerItems);
                        }
                        else
                        {
                            itemConsumer.SubItens.Add(new()
                            {
                                ExternalId = opt.AppItemId,
                                Name = opt.Name,
                                Quantity = opt.Amount,
                                UnitPrice = opt.SkuPrice,
                                LocalId = null,
                                SubItens = new List<DeliveryIntegration.Domain.Models.Item>(),
                                ItemTypeForIfood = "",
                            });
                            itemConsumer.LocalId = null;
                            itemConsumer.SubItens.ForEach(sub => sub.LocalId = null);
                        }
                    }

                    itens.Add(itemConsumer);
                    // Without size parts, a single pass is enough, and the entry keeps the full
                    // Amount as its Quantity.
                    if (!porTamanhoList.Any()) break;
                }
            }
            else
            {
                itens = DidiParaConsumerProdutoPadrao(itemDidi).ToList();
            }
            return itens;
        }

        //REFATORADO
        public int? CriarPedido(OrderInfo pedidoDidi, PedidoModel pedidoConsumer, CriarPedidoParam param)
        {
            try
            {
                // The order starts as Placed, neither integrated nor imported. DeliveryType 1,
                // which the conversion marks as delivered by the platform, makes the order
                // non-shippable.
                var newOrder = new OrderIntegration()
                {
                    ORIGINALID = pedidoDidi.OrderId.ToString(),
                    PROVIDERORIGIN = param.ProviderID,
                    INTEGRATIONEVENTID = param.EventID,
                    STATUSORDER = StatusOrderIntegration.Placed,
                    ISINTEGRATED = false,
                    ISIMPORTED = false,
                    INSERTEDAT = DateTime.Now,
                    ISSHIPPABLE = pedidoDidi.DeliveryType != 1
                };

                // The shop id and order index are stored only when positive; otherwise MERCHANTID
                // and DISPLAYID keep the entity's defaults.
                if (pedidoDidi.Shop.ShopId > 0) newOrder.MERCHANTID = pedidoDidi.Shop.ShopId.ToString();
                if (pedidoDidi.OrderIndex > 0) newOrder.DISPLAYID = pedidoDidi.OrderIndex.ToString();

                // Fault items are gathered from top-level items and their direct sub-items only.
                // Deeper entries, such as complements under a part copy, are not checked.
                foreach (var item in pedidoConsumer.Items)
                {
                    if (item.LocalId == null)
                    {
                        // Only entries with a null LocalId reach this point, so LOCALREFERENCEID
                        // ends up null. INTEGRATIONITEMID falls back to an empty string when
                        // ExternalId is null.
                        newOrder.FAULTITEMS.Add(new OrderIntegrationFaultItem()
                        {
                            ORDERINTEGRATIONID = newOrder.ID,
                            INTEGRATIONITEMID = item.ExternalId ?? "",
                            INTEGRATIONTOPITEMID = "",
                            LOCALREFERENCEID = item.LocalId != null ? item.LocalId.ToString() : null,
                            NAME = item.Name,
                            QUANTITY = item.Quantity,
                            PRICE = item.ItemPrice,
                            FAULTDETAILS = item.Observations,
                            REVIEWED = false,
                            INSERTEDAT = DateTime.Now
                        });
                    }
                    foreach (var itemSub in item.SubItens)
                    {
                        if (itemSub.LocalId == null)
                        {
                            // A faulty sub-item names its parent's ExternalId as the top item only
                            // when the parent itself was matched. Under an unmatched parent, that
                            // field is an empty string.
                            newOrder.FAULTITEMS.Add(new OrderIntegrationFaultItem()
                            {
                                ORDERINTEGRATIONID = newOrder.ID,
                                INTEGRATIONITEMID = itemSub.ExternalId ?? "",
                                INTEGRATIONTOPITEMID = item.LocalId != null ? item.ExternalId : "",
                                LOCALREFERENCEID = itemSub.LocalId != null ? itemSub.LocalId.ToString() : null,
                                NAME = itemSub.Name,
                                QUANTITY = itemSub.Quantity,
                                PRICE = itemSub.ItemPrice,
                                FAULTDETAILS = itemSub.Observations,
                                REVIEWED = false,
                                INSERTEDAT = DateTime.Now
                            });
                        }
                    }
                }
                // Any fault item, at either level, puts the order into PendingReview; otherwise
                // every item counts as integrated.
                newOrder.STATUSITEMS = newOrder.FAULTITEMS.Count > 0 ? StatusItemsOrderIntegration.PendingReview : StatusItemsOrderIntegration.AllIntegrated;


                // One Placed event, plus a JSON record holding both the source order and the
                // converted PedidoModel, are attached before the single Insert.
                newOrder.EVENTS.Add(new OrderIntegrationEvents()
                {
                    ORDERINTEGRATIONID = newOrder.ID,
                    ORDEREVENTID = param.EventID,
                    STATUSORDER = StatusOrderIntegration.Placed,
                    DETAILS = "",
                    INSERTEDAT = DateTime.Now
                });
                newOrder.JSON = new OrderIntegrationJson()
                {
                    ORDERINTEGRATIONID = newOrder.ID,
                    ORIGINALJSON = JsonExtensions.SerializeToString(pedidoDidi),
                    PROCESSEDJSON = JsonExtensions.SerializeToString(pedidoConsumer),
                    INSERTEDAT = DateTime.Now
                };
                _orderIntegrationRepositorio.Insert(newOrder);

                // The ID is read after Insert. Any failure in this method is logged and rethrown,
                // so callers never get an id for an order that failed to build or insert.
                return newOrder.ID;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Uid 0 returns Name untouched. Otherwise, a trimmed Name that is empty or starts with the
        /// masked-name constant (ignoring case) is replaced by the trimmed FirstName, when there is
        /// one. A usable Name, or an unusable one with no FirstName (after an alert), is returned
        /// as received, untrimmed.
        /// </summary>
        private string ResolverNomeCliente(DeliveryIntegration.Domain.Models.Responses.ReceiveAddress endereco, string orderId)
        {
            if (endereco.Uid == 0)
                return endereco.Name;

            string name = endereco.Name?.Trim();
            string firstName = endereco.FirstName?.Trim();

            bool nameUnusable = string.IsNullOrEmpty(name)
                || name.StartsWith(DeliveryIntegration.Domain.Constantes.NomeClienteMascaradoDidi, StringComparison.OrdinalIgnoreCase);

            if (nameUnusable && !string.IsNullOrEmpty(firstName))
                return firstName;

            if (nameUnusable)
                _logger?.WriteAlert($"Didi: pedido sem nome do cliente utilizável (name vazio ou mascarado e first_name ausente). OrderId={orderId}, Uid={endereco.Uid}.");

            return endereco.Name;
        }

        //FUNCIONAL - REFATORADO -> 
        public PedidoModel ConverterPedidoDidiEmPedidoConsumer(OrderInfo orderDetails)
        {
            try
            {
                // Times arrive as Unix timestamps. A non-positive ExpectedCookEta leaves
                // PreparationStartDateTime null, and the same rule applies to ExpectedArrivedEta
                // below.
                var newOrder = new PedidoModel
                {
                    ExternalId = orderDetails.OrderId.ToString(),
                    DisplayId = orderDetails.OrderIndex.ToString(),
                    Origin = (int)OrderOriginProvider.Didi,
                    CreatedAt = orderDetails.CreateTime.UnixTimeStampToDateTime(),
                    ImportedAt = DateTime.Now,
                    PreparationStartDateTime = orderDetails.ExpectedCookEta > 0 ? orderDetails.ExpectedCookEta.UnixTimeStampToDateTime() : (DateTime?)null,
                    ExtraInfo = orderDetails.Remark,
                    CustomerObservations = ""
                };
                var endereco = orderDetails.ReceiveAddress;
                // The resolved name feeds both the customer lookup and Customer.Name, so both see
                // the same fallback.
                var nomeCliente = ResolverNomeCliente(endereco, orderDetails.OrderId.ToString());

                //Verificar cadastro no repositorio;                
                var customerId = _consumerDataService.PesquisaCliente((int)OrderOriginProvider.Didi, orderDetails.ReceiveAddress.Uid.ToString(), null, nomeCliente, orderDetails.ReceiveAddress.PoiAddress, orderDetails.ReceiveAddress.HouseNumber.ToString());
                // The customer is searched by origin, platform Uid, name, POI address and house
                // number, and the address is then searched within that customer. A found address
                // id sets CustomerAddressAlreadyExists.
                var customerAddressId = _consumerDataService.PesquisaClienteEndereco(customerId, "", orderDetails.ReceiveAddress.PoiAddress, orderDetails.ReceiveAddress.HouseNumber.ToString(), "");

                newOrder.OrderType = OrderType.Delivery;
                // PickupCode prefers HandoverCode, then Locator, then an empty string. StreetName
                // falls back to PoiAddress when empty. DeliveredBy says Merchant for any
                // DeliveryType other than 1.
                newOrder.DeliveryDetails = new DeliveryIntegration.Domain.Models.Delivery
                {
                    Mode = "DELIVERY", //estaticamente todos irão ser delivery, pois hoje só é usado o pedido de delivery no projeto
                    Description = "",
                    PickupCode = orderDetails.ReceiveAddress.HandoverCode ?? orderDetails.ReceiveAddress.Locator ?? "",
                    DeliveredBy = orderDetails.DeliveryType == 1 ? "Didi" : "Merchant",
                    DeliveryDateTime = orderDetails?.ExpectedArrivedEta > 0 ? orderDetails.ExpectedArrivedEta.UnixTimeStampToDateTime() : (DateTime?)null,
                    DeliveryAddress = new DeliveryAddress()
                    {
                        CustomerAddressAlreadyExists = customerAddressId != null,
                        CustomerAddressId = customerAddressId,
                        Reference = endereco.Reference,
                        Country = endereco.CountryCode,
                        StreetName = !string.IsNullOrEmpty(endereco.StreetName) ? endereco.StreetName : endereco.PoiAddress,
                        StreetNumber = endereco.StreetNumber,
                        City = endereco.City,
                        PostalCode = endereco.PostalCode,
                        Coordinates = new Coordinates() { Latitude = (decimal)endereco.PoiLat, Longitude = (decimal)endereco.PoiLng },
                        Neighborhood = endereco.District,
                        State = endereco.State,
                        Complement = endereco.Complement
                    },
                    Observations = ""
                };
                newOrder.Schedule = null;
                newOrder.Merchant = new Merchant()
                {
                    Id = orderDetails.Shop.ShopId.ToString(),
                    Name = orderDetails.Shop.ShopName
                };
                newOrder.Customer = new Customer()
                {
                    ExternalId = orderDetails.ReceiveAddress.Uid.ToString(),
                    LocalId = customerId,
                    Phone = orderDetails.ReceiveAddress.Phone,
                    Localizer = "",
                    DocumentType = "CPF",
                    DocumentNumber = "",
                    Name = nomeCliente,
                    OrdersCountOnMerchant = null,
                    Segmentation = ""
                };
                newOrder.Payments = new Payments() { Methods = new List<Method>() };

                // Trata valores e formas de pagamentos.
                var resumoPagamento = DidiFunctions.CalcularResumoPagamento(orderDetails.Price);
                // CalcularResumoPagamento derives the totals from the price block, and
                // RetornaPagamentoDidi maps the pay method and channel to a local payment. An
                // empty card brand becomes null, so it is not passed on as a brand.
                var getPagamentoDidi = DidiFunctions.RetornaPagamentoDidi(orderDetails.PayMethod, orderDetails.PayChannel, orderDetails.ChangeFor, orderDetails.Price, true, _logger);
                var bandeira = string.IsNullOrEmpty(getPagamentoDidi.Bandeira) ? null : getPagamentoDidi.Bandeira;


                var method = new Method()
                {
                    LocalId = getPagamentoDidi.FormaPagamento,
                    Description = getPagamentoDidi.TipoPagamento,
                    Prepaid = getPagamentoDidi.Prepaid,
                    Currency = "",
                    Type = getPagamentoDidi.Type,
                    Value = resumoPagamento.Total,
                    Cash = new Cash()
                    {
                        ChangeFor = getPagamentoDidi.TrocoPara ?? getPagamentoDidi.ValorReceberEmDinheiro
                    },
                    Card = new Card() { Brand = bandeira }
                };
                // When the mapping yields no local payment id, one is searched by description,
                // brand and prepaid flag. The order carries exactly this one method, valued at the
                // summary total.
                if (method?.LocalId == null)
                    method.LocalId = _consumerDataService.PesquisaMetodoPagamento(getPagamentoDidi.TipoPagamento, bandeira, getPagamentoDidi.Prepaid, OrderOriginProvider.Didi);
                newOrder.Payments.Methods.Add(method);
                newOrder.Items = new List<DeliveryIntegration.Domain.Models.Item>();

                // Each source item may yield several entries, one per size-part unit plus any
                // leftover options, so Items can be longer than OrderItems.
                foreach (var item in orderDetails.OrderItems)
                {
                    List<DeliveryIntegration.Domain.Models.Item> itensMapeados = MapearItemDidi(item);
                    newOrder.Items.AddRange(itensMapeados);
                }

                //Benefícios/Promoções
                newOrder.Benefits = new List<Benefit>();
                // Each promotion becomes one benefit holding one sponsorship value for the full
                // discount. It is credited to MERCHANT when the shop subsidy is positive, and to
                // DIDI otherwise; the discount is never split between the two.
                if (orderDetails.Promotions != null)
                {
                    foreach (var promo in orderDetails.Promotions)
                    {
                        var benefit = new Benefit()
                        {
                            TargetId = "",
                            Target = "",
                            SponsorshipValues = new List<SponsorshipValue>(),
                            Value = promo.PromoDiscount
                        };
                        benefit.SponsorshipValues.Add(new SponsorshipValue()
                        {
                            Name = (promo.ShopSubsidePrice > 0 ? "MERCHANT" : "DIDI"),
                            Value = promo.PromoDiscount
                        });
                        newOrder.Benefits.Add(benefit);
                    }
                }
                //Calcula total
                newOrder.Total = new Total()
                {
                    Benefits = resumoPagamento.Benefits,
                    DeliveryFee = resumoPagamento.DeliveryFee,
                    OrderAmount = resumoPagamento.OrderAmount,
                    SubTotal = resumoPagamento.SubTotal,
                    AdditionalFees = resumoPagamento.AdditionalFees
                };
                return newOrder;
            }
            catch (Exception ex)
            {
                // The whole source order is serialized into the error log before rethrowing, so
                // the failing input is kept with the error.
                _logger?.WriteError(ex, "Json original: " + orderDetails.SerializeToString());
                throw;
            }
        }
    }
}
