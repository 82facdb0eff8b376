/*
 * Order search criteria on top of PesquisaBaseParam: a sort direction for the code, a period, a
 * situation, an optional type, optional opening and closing start dates, and generic filter items.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using CALVONO.Common.Data;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class PesquisaPedidoParam : PesquisaBaseParam
	{
        public SortDirections OrderCodigo { get; set; }
		public Intervalo<DateTime> Periodo { get; set; }
		public SituacoesPedidoParam Situacao { get; set; }
		public PedidosTipo? Tipo { get; set; }
		public DateTime? AberturaPartirDe { get; set; }
		public DateTime? FechamentoPartirDe { get; set; }
		/// <summary>
		/// Starts as an empty list, so filters can be added directly.
		/// </summary>
		public List<IFilterItem> Filtros { get; set; } = new List<IFilterItem>();
	}
}
