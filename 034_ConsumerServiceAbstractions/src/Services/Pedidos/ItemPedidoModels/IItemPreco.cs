using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Pricing data for an item, layered on its quantity and origin.
    /// </summary>
    public interface IItemPreco : IItemQuantidade
    {
        /// <summary>
        /// Preco custo (preco base, ie, preco custo do produto/complemento/filho) total (ie, incluso multiplicacao de quantidade)
        /// </summary>
        decimal PrecoCusto { get; set; }
        /// <summary>
        /// nulo indica sem valor (ie, insercao sem modificar item, taxa entrega)
        /// </summary>
        Decimal? ValorUnitario { get; set; }
    }
}
