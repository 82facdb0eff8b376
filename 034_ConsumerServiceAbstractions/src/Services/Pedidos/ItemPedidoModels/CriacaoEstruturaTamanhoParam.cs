/*
 * Input for building a sized structure from a main flavour and the selected flavours. Its pricing
 * options start with IgnorarPromocao false and ManterValorAtual true, and it adds an optional
 * collaborator and origin.
 */
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class CriacaoEstruturaTamanhoParam
    {
        public IProdutoDetalheVendaInfo SaborPrincipal { get; set; }
        public List<IProdutoDetalheVendaInfo> SaboresSelecionados { get; set; }
        public ValorEstruturaParam Valor { get; set; } = new ValorEstruturaParam() { IgnorarPromocao = false, ManterValorAtual = true };
        public int? CodigoColaborador { get; set; }
        public PedidoOrigens? Origem { get; set; }
    }
}
