/*
 * Entity Framework repositories over the consumer database context, each built on BaseRepositorio,
 * whose Set property is the starting query for every lookup here. Single lookups end in
 * FirstOrDefault and return null when no row matches. List lookups end in ToList, so the query
 * runs at once and the caller gets loaded entities. Order integrations are found either by
 * provider and original id or through their local link to a local order, optionally with related
 * collections eagerly loaded.
 */
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.EnumsConsumer;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace DeliveryIntegration.Data.Repositories
{
    public class DeliveryHubConfigRepositorio : BaseRepositorio<DELIVERYHUBCONFIG>, IDeliveryHubConfigRepositorio
    {
        public DeliveryHubConfigRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Rows with DATADELETE set count as deleted and are skipped; the provider, the parameter
        /// and the sub-provider must all match.
        /// </summary>
        public DELIVERYHUBCONFIG SelectByProvider(Int16 providerId, string parameter, Int16? subProviderId = null)
            => Set.FirstOrDefault(x => x.PROVIDERID == providerId && x.PARAMETRO == parameter && x.SUBPROVIDERID == subProviderId && !x.DATADELETE.HasValue);
    }

    public class OrderIntegrationRepositorio : BaseRepositorio<OrderIntegration>, IOrderIntegrationRepositorio
    {
        public OrderIntegrationRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Eagerly loads events, fault items, JSON, local link and provider in the same query;
        /// being a property, each use starts a fresh query.
        /// </summary>
        private IQueryable<OrderIntegration> ComIncludes => Set.Include(x => x.EVENTS).Include(x => x.FAULTITEMS).Include(x => x.JSON).Include(x => x.LOCALLINK).Include(x => x.DELIVERYHUBPROVIDER);

        /// <summary>
        /// Filters through the link's LOCALORDERID, so an integration with no local link is never
        /// returned by the order lookups below.
        /// </summary>
        private IQueryable<OrderIntegration> PorPedido(IQueryable<OrderIntegration> origem, int idPedido) => origem.Where(x => x.LOCALLINK.LOCALORDERID == idPedido);

        public List<OrderIntegration> SearchAllWithIncludes(Expression<Func<OrderIntegration, bool>> predicado) => ComIncludes.Where(predicado).ToList();
        public OrderIntegration SelectWithIncludes(int id) => ComIncludes.FirstOrDefault(x => x.ID == id);
        /// <summary>
        /// Loads no related data; SelectWithIncludesPorOriginalId does the same match with events,
        /// items and the other navigations loaded.
        /// </summary>
        public OrderIntegration SelectPorOriginalId(Int16 codProvider, string originalId) => Set.FirstOrDefault(x => x.PROVIDERORIGIN == codProvider && x.ORIGINALID == originalId);
        public OrderIntegration SelectPorPedido(int idPedido) => PorPedido(Set, idPedido).FirstOrDefault();
        public OrderIntegration SelectPorPedidoWithProvider(int idPedido) => PorPedido(Set.Include(x => x.DELIVERYHUBPROVIDER), idPedido).FirstOrDefault();
        public OrderIntegration SelectPorPedidoWithEvents(int idPedido) => PorPedido(Set.Include(x => x.EVENTS), idPedido).FirstOrDefault();
        public OrderIntegration SelectPorPedidoWithFaultItems(int idPedido) => PorPedido(Set.Include(x => x.FAULTITEMS), idPedido).FirstOrDefault();
        /// <summary>
        /// Same filter as SelectPorPedido, but with all five navigations from ComIncludes loaded.
        /// </summary>
        public OrderIntegration SelectPorPedidoWithIncludes(int idPedido) => PorPedido(ComIncludes, idPedido).FirstOrDefault();
        public OrderIntegration SelectWithIncludesPorOriginalId(Int16 providerId, string originalId) => ComIncludes.FirstOrDefault(x => x.PROVIDERORIGIN == providerId && x.ORIGINALID == originalId);
    }

    public class OrderIntegrationEventsRepositorio : BaseRepositorio<OrderIntegrationEvents>, IOrderIntegrationEventsRepositorio
    {
        public OrderIntegrationEventsRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// The highest ID is taken as the latest event: with events 7, 12 and 9 for one
        /// integration, the one with ID 12 is returned; null when it has none.
        /// </summary>
        public OrderIntegrationEvents LastOrDefault(int orderIntegrationId) => Set.Where(x => x.ORDERINTEGRATIONID == orderIntegrationId).OrderByDescending(x => x.ID).FirstOrDefault();
    }

    public class OrderIntegrationLocalLinkRepositorio : BaseRepositorio<OrderIntegrationLocalLink>, IOrderIntegrationLocalLinkRepositorio
    {
        public OrderIntegrationLocalLinkRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Removes every link that pairs this integration with this local order; the result is what
        /// DeleteAll of the base class reports.
        /// </summary>
        public bool Delete(int orderIntegrationId, int localOrderId) => DeleteAll(x => x.ORDERINTEGRATIONID == orderIntegrationId && x.LOCALORDERID == localOrderId);
    }

    public class OrderShippingRepositorio : BaseRepositorio<OrderShipping>, IOrderShippingRepositorio
    {
        public OrderShippingRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// When a local order has several shipping rows, the one with the highest ID wins.
        /// </summary>
        public OrderShipping SelectPorPedido(int idPedido) => Set.Where(x => x.LOCALORDERID == idPedido).OrderByDescending(x => x.ID).FirstOrDefault();
        public OrderShipping SelectPorOrderIntegration(int orderIntegrationId) => Set.Where(x => x.ORDERINTEGRATIONID == orderIntegrationId).OrderByDescending(x => x.ID).FirstOrDefault();
    }

    public class ClienteIntegracaoRepositorio : BaseRepositorio<CLIENTEINTEGRACAO>, IClienteIntegracaoRepositorio
    {
        public ClienteIntegracaoRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Soft-deleted client links (DATADELETE set) are ignored.
        /// </summary>
        public CLIENTEINTEGRACAO SearchByCodigoContato(int codContato) => Set.FirstOrDefault(x => x.CODIGOCONTATO == codContato && !x.DATADELETE.HasValue);
    }

    public class EnderecoRepositorio : BaseRepositorio<ENDERECO>, IEnderecoRepositorio
    {
        public EnderecoRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Lookup by primary key through the base class Select.
        /// </summary>
        public ENDERECO SelectPorCodigo(int codigo) => Select(codigo);
    }

    public class DeliveryRepositorio : BaseRepositorio<DELIVERY>, IDeliveryRepositorio
    {
        public DeliveryRepositorio(ConsumerContext context) : base(context) { }

        public DELIVERY SelectPorPedido(int idPedido) => Set.FirstOrDefault(x => x.CODIGOPEDIDO == idPedido);
    }

    public class ConfigRepositorio : BaseRepositorio<CONFIG>, IConfigRepositorio
    {
        public ConfigRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// The first row of CONFIG, or null when the table is empty.
        /// </summary>
        public CONFIG Get() => Set.FirstOrDefault();
    }

    public class PagamentoRepositorio : BaseRepositorio<PAGAMENTOS>, IPagamentoRepositorio
    {
        public PagamentoRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Materialized with ToList; an order without payments gives an empty list, not null.
        /// </summary>
        public IEnumerable<PAGAMENTOS> SelecionarPorPedido(int localOrderId) => Set.Where(x => x.CODIGOPEDIDO == localOrderId).ToList();
    }

    /// <summary>
    /// Itens do pedido: tipo 1 é o item principal e tipo 2 o complemento, ligados ao item pai por CODIGOPAI.
    /// </summary>
    public class PedidoItemRepositorio : BaseRepositorio<ITENSPEDIDO>, IPedidoItemRepositorio
    {
        public PedidoItemRepositorio(ConsumerContext context) : base(context) { }

        /// <summary>
        /// Complements are items whose parent is the given item and whose type is Complemento.
        /// </summary>
        public IEnumerable<ITENSPEDIDO> SelecionarComplementos(int cODIGO) => Set.Where(x => x.CODIGOPAI == cODIGO && x.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.Complemento).ToList();
        /// <summary>
        /// Child items of the given parent with any type other than Complemento, the counterpart of
        /// SelecionarComplementos.
        /// </summary>
        public IEnumerable<ITENSPEDIDO> SelecionarFilhos(int cODIGO) => Set.Where(x => x.CODIGOPAI == cODIGO && x.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.Complemento).ToList();
        /// <summary>
        /// Top-level items of an order: those with no parent (CODIGOPAI null).
        /// </summary>
        public IEnumerable<ITENSPEDIDO> SelecionarRaizPorPedido(int localOrderId) => Set.Where(x => x.CODIGOPEDIDO == localOrderId && x.CODIGOPAI == null).ToList();
    }
}
