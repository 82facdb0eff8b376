namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Base class for parameters that change an existing item.
    /// </summary>
    public abstract class AlteracaoItemParam : ItemBaseParam
    {
        /// <summary>
        /// Faz o tranfer dos pagamentos sem item parametro 1 para parametro 2 caso o pedido já esteja finalizado
        /// </summary>
        public bool TransferirPagamento { get; set; } = true;
    }
}
