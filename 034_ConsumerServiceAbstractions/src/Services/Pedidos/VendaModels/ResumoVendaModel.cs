/*
 * Serializable sale summary that bundles totals, a recalculation flag, item structures and payment
 * views into one object.
 */
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
    [Serializable]
	public class ResumoVendaModel
    {
		public ValolesVendaModel Totais { get; set; }
        public bool PrecisaCalcular { get; set; }
        /// <summary>
        /// The item and payment lists start empty, so a summary that was never filled enumerates as
        /// empty instead of throwing on null.
        /// </summary>
        public List<PedidoItemVisaoEstrutura> Itens { get; set; } = new List<PedidoItemVisaoEstrutura>();
        public List<PedidoPagamentoVisaoModel> Pagamentos { get; set; } = new List<PedidoPagamentoVisaoModel>();
    }
}
