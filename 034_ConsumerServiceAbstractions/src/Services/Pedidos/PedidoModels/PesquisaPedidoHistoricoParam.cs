/*
 * History search criteria on top of PesquisaBaseParam: opening and closing date ranges, status,
 * client and attendant text, a flag to include deleted orders, and open lists of filter items and
 * sort options.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class PesquisaPedidoHistoricoParam : PesquisaBaseParam
	{
		public Intervalo<DateTime> Abertura { get; set; }
		public Intervalo<DateTime> Fechamento { get; set; }
		public string Status { get; set; }
        public string Cliente { get; set; }
		public string Atendente { get; set; }
		public bool IncluirExcluidos { get; set; }
		/// <summary>
		/// Both lists start empty, so callers can append filters and orders without creating the
		/// lists first.
		/// </summary>
		public List<IFilterItem> Filters { get; set; } = new List<IFilterItem>();
		public List<CmdSortOption> Orders { get; set; } = new List<CmdSortOption>();
    }
}
