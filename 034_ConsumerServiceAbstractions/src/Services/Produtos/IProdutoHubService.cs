/*
 * Product hub contract that saves and deletes products. It lists product details on both sides of
 * the complement link: details that can be or already are assigned to a complement, and
 * complements that can be or already are assigned to a detail. It also lists complements shared by
 * several sale details on a platform. Finally, it finds combo product codes and the combo
 * compositions of a detail.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoHubModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos;
public interface IProdutoHubService
{
    SingleResponse<SalvarProdutoResp> Salvar(ProdutoSalvarParam param);
    IExecutionResponse Excluir(Int32 codProduto);
    ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheParaAtribuirEmComplemento();
    ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoParaAtribuirEmProduto();
    ListResponse<ProdutoDetalheSelectViewModel> ListarPorTipoProduto(PesquisaListaTipoProdutoParam param);
    ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheAtribuidosEmComplemento(Int32 codProdutoDetalheComplemento);
    ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoAtribuidosEmProduto(Int32 codProdutoDetalhe);
    /// <summary>
    /// Takes an array of detail codes together with a sale platform, so the result depends on both.
    /// </summary>
    ListResponse<ProdutoDetalheSelectViewModel> ListarComplementosCompartilhadosPorProdutosDetalheVenda(Int32[] codProdutoDetalheLista, PlataformaVendaProdutos plataforma);
    /// <summary>
    /// Codigos de produto que sao combos ou seus detalhes sao combo e que contem compartilhados
    /// </summary>
    ListResponse<Int32> SelecionarCodigosProduto(PesquisaProdutoHubParam param);
    /// <summary>
    /// Codigos e Combos por detalhe
    /// </summary>
    ListResponse<ComposicaoComboDto> SelecionarCombos(Int32 codProdutoDetalhe);
}
