using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Modelo base para rastrear e manipular informações de item após já ter sido salvo
    /// </summary>
    public interface IItemSalvo : IItemValor, IItemQuantidade
    {
        /// <summary>
        /// Identifies the item after it has been saved.
        /// </summary>
        Int32 Codigo { get; set; }
        /// <summary>
        /// Null means the print state is not known.
        /// </summary>
        Boolean? ImpressaoRealizada { get; set; }
    }
}
