using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Propriedades completas para definir quantidade e sua origem
    /// </summary>
    public interface IItemQuantidade
    {
        /// <summary>
        /// Quantidade is the multiplier behind the totals, such as PrecoCusto.
        /// </summary>
        decimal Quantidade { get; set; }
        /// <summary>
        /// Null means the origin has not been set.
        /// </summary>
        PedidoOrigens? OrigemEnum { get; set; }
    }
}
