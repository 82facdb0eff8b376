/*
 * Names an item, a new item and a payment to move between them. The three-argument constructor
 * sets them in that order.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class TransferenciaPagamentoParam
    {
        public int CodigoItem { get; set; }
        public int CodigoNovoItem { get; set; }
        public int CodigoPagamento { get; set; }

        public TransferenciaPagamentoParam()
        {
        }
        public TransferenciaPagamentoParam(int codItem, int codNovoItem, int codPagamento)
        {
            CodigoItem = codItem;
            CodigoNovoItem = codNovoItem;
            CodigoPagamento = codPagamento;
        }
    }
}
