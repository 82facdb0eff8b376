using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    /// <summary>
    /// Review screen for an order, showing the order with its items in sequence before it is
    /// confirmed.
    /// </summary>
    public class PedidoRevisaoViewModel
    {
        public PedidoMobileModel Pedido { get; set; }
        public IEnumerable<Sequence32<ItemEstruturaModel>> Itens { get; set; }

        /// <summary>
        /// Indica se a linha de pagamento do ultimo item adicionado a fatura eh referente a pagamento Cielo LIO.
        /// </summary>
        public bool IsCieloLio { get; set; }
    }
}
