/*
 * Promotion lookup. It finds the active promotion for one detail and item origin, or for a set of
 * fractional-product details, and counts the promotions applied to an order. The PromocaoAtiva it
 * returns is the type that ICalculoPrecoService prices with.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public interface IPromocaoService
    {
        SingleResponse<PromocaoAtiva> VerificarPromocaoAtiva(Int32 codProdutoDetalhe, PedidoOrigens origemItem);
        SingleResponse<PromocaoAtiva> VerificarPromocaoAtivaProdutoFracionado(IEnumerable<Int32> listaCodProdutoDetalhe);
        SingleResponse<Int32> VerificarQtdPromocao(Int32 codPedido, VerificarPromocaoAplicadaParam param);
    }
}
