/*
 * Copy validation input with optional parent item and parent product detail codes added.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ValidacaoItemCopiaInternaParam : ValidacaoItemCopiaParam
    {
        public int? CodigoItemPai { get; set; }
        public int? CodigoProdutoDetalhePai { get; set; }
    }

}
