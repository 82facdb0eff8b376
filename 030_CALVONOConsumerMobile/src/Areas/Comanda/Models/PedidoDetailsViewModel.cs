/*
 * Combines an order entity with its payment summary model so one view receives both, with labels
 * keyed into PedidoDetailsViewModelRes.
 */
using Consumer.Resources.Mobile.Comanda;
using CALVONO.Consumer.Data.Entities;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class PedidoDetailsViewModel
    {
        [Display(Name = "Pedido", ResourceType = typeof(PedidoDetailsViewModelRes))]
        public PEDIDOS Pedido { get; set; }

        [Display(Name = "Pagamentos", ResourceType = typeof(PedidoDetailsViewModelRes))]
        public PagamentosViewModel Pagamentos { get; set; }
    }
}
