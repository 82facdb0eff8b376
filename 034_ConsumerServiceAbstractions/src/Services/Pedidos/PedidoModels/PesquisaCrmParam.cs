/*
 * Search filter with opening and closing date ranges and a flag that limits results to orders with
 * clients.
 */
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class PesquisaCrmParam
    {
        public Intervalo<DateTime> Abertura { get; set; }
        public Intervalo<DateTime> Fechamento { get; set; }
        public bool SomenteComClientes { get; set; }
    }
}
