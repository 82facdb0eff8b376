/*
 * Minimum data for a new order item: type, product detail, a name of at most 255 characters, the
 * product's sale price, quantity, an optional unit value and an optional collaborator.
 */
using System.ComponentModel.DataAnnotations;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class NovoItemPedidoBase : INovoItemPedidoBase
    {
        public PedidoItemTipos TipoItem { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        [StringLength(255)]
        public string NomeProduto { get; set; }
        public decimal PrecoVendaProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal? ValorUnitario { get; set; }

        public int? CodigoColaborador { get; set; }
    }
}
