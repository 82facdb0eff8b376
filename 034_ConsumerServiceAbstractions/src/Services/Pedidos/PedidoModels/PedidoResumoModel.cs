/*
 * Summary view of PedidoBase that adds an editable flag and a Calculado flag that starts true.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    [Serializable]
	public class PedidoResumoModel : PedidoBase
	{
		public bool Editavel { get; set; }
		public bool Calculado { get; set; } = true;
    }
}
