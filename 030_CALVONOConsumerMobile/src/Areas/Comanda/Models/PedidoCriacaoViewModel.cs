/*
 * Pairs an order model with display items for categories; Categorias has an internal setter, so
 * only code in this assembly assigns it.
 */
using CALVONO.Common;

using System.Collections.Generic;

using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class PedidoCriacaoViewModel
    {
        public PedidoMobileModel Pedido { get; set; }
        public IEnumerable<ItemExibicaoInt32> Categorias { get; internal set; }
    }
}
