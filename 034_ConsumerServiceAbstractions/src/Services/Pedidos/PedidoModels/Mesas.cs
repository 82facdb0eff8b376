/*
 * Groups the list of open tables with the list of available tables.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class Mesas
	{
		public List<MesasAbertas> MesasAbertas { get; set; }
		public List<MesasDisponiveis> MesasDisponiveis { get; set; }

		/// <summary>
		/// Adds the sizes of both lists and counts a null list as zero; for example, 3 open tables
		/// and a null available list give 3.
		/// </summary>
		public int TotalMesas => (MesasAbertas?.Count ?? 0) + (MesasDisponiveis?.Count ?? 0);
	}
}
