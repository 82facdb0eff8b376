/*
 * Pricing switches for an item structure; IgnorarPromocao starts false and ManterValorAtual starts
 * true.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ValorEstruturaParam
    {
        public bool IgnorarPromocao { get; set; }
        public bool ManterValorAtual { get; set; } = true;
    }
}
