/*
 * Groups the online orders listed for one area value.
 */
using System.Collections.Generic;

namespace Consumer.Services.PedidoOnline
{

    public class RetornoPedidosOnline
    {
        public AreaPedidoOnline Area { get; set; }
        public List<PedidoOnlineViewModel> Pedidos { get; set; }
    }
}
