/*
 * Optional selection count, where null means none was given, plus a flag for finalized orders
 * only.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ListagemHistoricoParam
    {
        public int? QuantidadeSelecao { get; set; }
        public bool ApenasFinalizados { get; set; }
    }
}
