/*
 * Lists customizable products that have an active size, optionally only the customizable ones, or
 * selects the entry for one product code.
 */
using Consumer.CommonObjects.Responses;
using System;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoPersonalizadoModels;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface IProdutoPersonalizadoService
    {
        ListResponse<ProdutoPersonalizadoInfo> ListarComTamanhoAtivo(Boolean somentePersonalizavel);
        SingleResponse<ProdutoPersonalizadoInfo> SelecionarPorProduto(Int32 codProduto);
    }
}
