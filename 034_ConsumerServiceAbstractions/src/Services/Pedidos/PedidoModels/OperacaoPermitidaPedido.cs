/*
 * Permission flags for actions on an order; every flag starts as allowed except EmFechamento and
 * PermiteEnviarAppEntregador, which start false.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class OperacaoPermitidaPedido
    {
        public bool EmFechamento { get; set; }
        public bool PermiteEnviarAppEntregador { get; set; }
        public bool PermiteExcluir { get; set; } = true;
        public bool PermiteRecalcular { get; set; } = true;
        public bool ImprimirContaResumida { get; set; } = true;
        public bool TransferirItens { get; set; } = true;
        public bool ImprimirFicha { get; set; } = true;
    }
}
