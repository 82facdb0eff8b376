/*
 * Declares an empty class and an order-detail model that holds the order, its item sequence, a
 * value summary and three flags.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class ItemPedidoLocalModel
    {
    }

    public class PedidoDetalheViewModel
    {
        public PedidoMobileModel Pedido { get; set; }
        public IEnumerable<Sequence32<ItemEstruturaModel>> Itens { get; set; }
        /// <summary>
        /// These three setters are internal, so only code in this assembly assigns them, while
        /// Pedido, Itens and IsCieloLio can be set publicly.
        /// </summary>
        public bool HabilitarFechamentoPedido { get; internal set; }
        public bool HabilitarPagamento { get; internal set; }
        public ResumoValoresModel ResumoValores { get; internal set; }

        /// <summary>
        /// Indica se a linha de pagamento  da fatura eh referente a pagamento Cielo LIO.
        /// </summary>
        public bool IsCieloLio { get; set; }
    }
}
