/*
 * Request on top of OrigemBaseParam that lists source order codes, a NumeroFichas count, an
 * optional collaborator, a machine id and whether to delete the source orders.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class JuncaoParam : OrigemBaseParam
	{
        public int[] CodigosPedidoOrigem { get; set; }
        public int NumeroFichas { get; set; }
        public int? CodigoColaborador { get; set; }
        public string IdentificadorMaquina { get; set; }
        public bool ExcluirPedidoOrigem { get; set; }
    }
}
