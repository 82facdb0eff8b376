using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Serializable item values together with the saved code and print state.
    /// </summary>
    [Serializable]
    public class ItemValorModel : ItemValorBase, IItemSalvo
    {
        public int Codigo { get; set; }
        /// <summary>
        /// A ficha de impressão já foi impressa para esse item?
        /// </summary>
        public bool? ImpressaoRealizada { get; set; }
    }
}
