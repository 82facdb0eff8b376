using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    /// <summary>
    /// Combines price, quantity and type with the current amounts charged.
    /// </summary>
    public interface IItemValor : IItemPreco, IItemQuantidade
    {
        // totais

        /// <summary>
        /// Tipo de registro detalhe de produto que será adicionado
        /// </summary>
        PedidoItemTipos TipoItem { get; set; }

        /// <summary>
        /// Valor do item atualmente. Quanto esta sendo cobrado pelo item? Inclui desconto (especial ou geral), taxa entrega, preco no combo, etc.
        /// </summary>
        Decimal? ValorItem { get; set; }

        /// <summary>
        /// Soma do valor (depois id desconto e toda logica atual) de todos campos de complemento do item
        /// </summary>
        Decimal? ValorComplemento { get; set; }

        // props de composicao do item
        /// <summary>
        /// Soma do valor (depois id desconto e toda logica atual) de todos campos de combo do item
        /// </summary>
        Decimal? ValorFilho { get; set; }

        /// <summary>
        /// Valor Total do item (ValorItem + ValorComplemento + ValorFilho) ---> item salvo + totais
        /// </summary>
        Decimal? ValorTotal { get; set; }
    }
}
