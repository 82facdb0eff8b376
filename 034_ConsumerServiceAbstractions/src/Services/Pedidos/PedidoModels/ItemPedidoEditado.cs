/*
 * Records one edited item by its code, whether it was removed, and a list of log text lines that
 * starts empty.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ItemPedidoEditado
    {
        public int CodigoItem { get; set; }
        public bool Removido { get; set; }
        public List<string> LogAlteracoes { get; set; } = new List<string>();
    }
}
