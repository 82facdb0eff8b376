/*
 * Carries one online order together with the item problems found while accepting it and the
 * choices made about it: whether to open it, deliver it or integrate it as a table. There is one
 * invalid-item list for each order source. Code outside the assembly can read the integrated order
 * code and the cancelled flag but cannot set them.
 */
using MeldaNia.Dto;
using Consumer.Services.Estoque;
using System.Collections.Generic;
using DeliveryIntegration.Domain.Models;

namespace Consumer.Services.PedidoOnline
{
    public class PedidoOnlineAtenderViewModel
    {
        public PedidoOnlineViewModel PedidoOnline { get; set; }

        /// <summary>
        /// NÃO USADO PARA O DELIVERY HUB.
        /// </summary>
        public List<MdPedidoItemDto> ItensInvalidosMeldaNia { get; set; }

        public List<ItemSemEstoque> ItensSemEstoque { get; set; }

        /// <summary>
        /// NÃO USADO NO MELDANIA.
        /// </summary>
        public List<Item> ItensInvalidosDeliveryHub { get; set; }

        public bool AbrirPedido { get; set; }
        public int CodigoPedidoIntegrado { get; internal set; }
        public bool PedidoCancelado { get; internal set; }
        public bool Entregar { get; set; }
        public bool IntegrarComoMesa { get; set; }
    }
}
