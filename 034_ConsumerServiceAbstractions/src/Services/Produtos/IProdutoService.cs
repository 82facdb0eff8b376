/*
 * Product maintenance contract. Saves chain by their keys: Salvar returns a nullable code,
 * SalvarDetalhe takes a product code, and SalvarCombo, the sheet members and the link members take
 * a detail code. It also covers listing, deletion, stock balance, cost recalculation and combo
 * lookups.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using System;
using System.Collections.Generic;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface IProdutoService
    {
        ListResponse<ProdutoVendaDto> ListarDetalhe(Boolean apenasAtivos);
        /// <summary>
        /// Sets the stock balance of one detail; the new quantity is nullable.
        /// </summary>
        IExecutionResponse AtualizarSaldo(Int32 codProdutoDetalhe, Decimal? novaQtd);
        SingleResponse<Int32?> ObterCodigoProdutoDetalhe(Int32 codProduto);
        ListResponse<Int32> RetornarCodigoDetalheGorjeta();
        SingleResponse<ProdutoVendaDto> Selecionar(Int32 codProduto);
        ListResponse<ProdutoVendaDto> Listar(Boolean apenasAtivos);
        SingleResponse<Int32?> Salvar(SalvarParam param);
        SingleResponse<Int32?> SalvarDetalhe(Int32 codProduto, SalvarDetalheParam param);
        IExecutionResponse SalvarCombo(Int32 codProdutoDetalhe, SalvarComboParam param);
        IExecutionResponse Excluir(Int32 codProduto);
        /// <summary>
        /// Deleting a detail takes the current time from the caller as an argument.
        /// </summary>
        IExecutionResponse ExcluirDetalhe(Int32 codDetalhe, DateTime agora);
        /// <summary>
        /// Atualiza todas ficha tecnica de determinado detalhe. Para atualizacao parcial, utilizar funcao alternativa ...
        /// </summary>
        IExecutionResponse SalvarFichas(Int32 codProdutoDetalhe, List<ProdutoFichaDto> lista);
        /// <summary>
        /// Removes a single sheet line by its own code, unlike SalvarFichas, which replaces every
        /// sheet line of a detail.
        /// </summary>
        IExecutionResponse RemoverFicha(Int32 codProdutoFicha);
        IExecutionResponse VincularProdutos(Int32 codProdutoDetalhe, List<Int32> produtosVincular);
        IExecutionResponse VincularComplementos(Int32 codProdutoDetalhe, List<Int32> complementosVincular);
        /// <summary>
        /// Recomputes a detail's cost from its technical sheet; the response carries a nullable
        /// Int32.
        /// </summary>
        SingleResponse<Int32?> AtualizarPrecoCustoFichaTecnica(Int32 codProdutoDetalhe);
        ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheParaAtribuirEmComplemento();
        ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoParaAtribuirEmProduto();
        ListResponse<ProdutoDetalheSelectViewModel> ListarPorTipoProduto(PesquisaListaTipoProdutoParam param);
        ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheAtribuidosEmComplemento(Int32 codProdutoDetalheComplemento);
        /// <summary>
        /// retornarSomenteCodigo defaults to false; passing true asks for codes only.
        /// </summary>
        ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoAtribuidosEmProduto(Int32 codProdutoDetalhe, Boolean retornarSomenteCodigo = false);
        ListResponse<ProdutoDetalheSelectViewModel> ListarComplementosPorProdutoDetalheVenda(Int32[] codProdutoDetalheLista, PlataformaVendaProdutos plataforma);
        /// <summary>
        /// Sem venda, so complementos de produto
        /// </summary>
        ListResponse<ComplementoProdutoDetalheDto> RetornaComplementosProdutoDetalheAtribuidosEmProduto(Int32 codProdutoDetalhe);
        /// <summary>
        /// Unlike the other members, this one returns a bare String rather than a response object.
        /// </summary>
        String RetornaProdutoDetalheCodigoGuid(Int32 codProdutoDetalhe);
        ListResponse<ComposicaoComboDto> SelecionarCombos(Int32 codProdutoDetalhe);
    }
}
