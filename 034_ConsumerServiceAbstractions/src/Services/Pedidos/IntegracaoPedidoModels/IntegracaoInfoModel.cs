/*
 * Integrated order as seen from the provider side: the local order id, display id and origin,
 * cancellation, delivery and dispute flags, and the items that failed to integrate, each with its
 * quantity, price, review flag and update time.
 */
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels
{

    public class IntegracaoInfoModel : ProvedorPedidoModel
    {
        public int OrderId { get; set; }
        public string DisplayId { get; set; }
        public PedidoOrigens Origem { get; set; }
        public bool Cancelado { get; set; }
        public bool PermiteEntrega { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public List<ItemNaoIntegradoModel> ItensNaoIntegrados { get; set; }
        public bool EmDisputa { get; set; }
    }
    public class ItemNaoIntegradoModel
    {
        public int Id { get; set; }
        public int OrderIntegrationId { get; set; }
        public string Nome { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Preco { get; set; }
        public bool Revisado { get; set; }
        public DateTime? DataUpdate { get; set; }
        public string Observacao { get; set; }
    }
}
