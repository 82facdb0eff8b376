/*
 * Read-side product contract for sales. It resolves products and details by code, size, barcode or
 * search parameters. It lists categories, observations, complements, technical sheets, flavors,
 * sizes, delivery fees, customer address options and combo data. Barcode content can be split into
 * a CodigoBarrasInfo, and a separate member derives an item quantity for a detail. Several
 * overloads narrow the same list, such as observations by parameter, category, detail or category
 * array.
 */
using CALVONO.Common;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos;

public interface IProdutoInfoService
{
    /// <summary>
    /// Quantity for a detail read from a barcode; totalPagarKg is nullable, so a call may pass no
    /// amount.
    /// </summary>
    SingleResponse<Decimal> CalcularQuantidadeItemCodigoBarraInternal(IProdutoDetalheVendaInfo produto, Decimal? totalPagarKg);
    SingleResponse<CodigoBarrasInfo> DecomporCodigoBarras(String conteudo);
    ListResponse<ItemExibicaoInt32> ListarCategoria();
    ListResponse<ItemExibicaoInt32> ListarCategoria(String tipo, PlataformaVendaProdutos plataforma);
    SingleResponse<ProdutoVendaViewModel> PesquisarProduto(PesquisaProdutoParam param);
    SingleResponse<ProdutoDetalheVendaViewModel> PesquisarProdutoPorCodigoBarras(PesquisaProdutoCodBarrasParam param);
    ListResponse<ProdutoVendaViewModel> ListarProduto(PlataformaVendaProdutos plataforma);
    ListResponse<ItemExibicaoInt32> ListarObservacao(PesquisaObservacaoParam param);
    ListResponse<ItemExibicaoInt32> ListarObservacao(Int32 codCategoria);
    ListResponse<ItemExibicaoInt32> ListarObservacaoProduto(Int32 codProdutoDetalhe);
    ListResponse<ItemExibicaoInt32> ListarObservacaoCategorias(Int32[] codCategoriaLista);
    SingleResponse<ProdutoVendaViewModel> Selecionar(Int32 codProduto);
    SingleResponse<ProdutoDetalheVendaViewModel> SelecionarDetalhe(Int32 codProdutoDetalhe);
    /// <summary>
    /// Overload that finds the detail by product code plus size code instead of by detail code.
    /// </summary>
    SingleResponse<ProdutoDetalheVendaViewModel> SelecionarDetalhe(Int32 codProduto, Int32 codTamanho);
    ListResponse<ProdutoDetalheVendaViewModel> ListarComplementos(Int32 codProdutoDetalhe);
    ListResponse<ItemExibicaoInt32> ListarFichaTecnica(Int32 codProdutoDetalhe);
    /// <summary>
    /// The OpcoesCodigoProduto argument says whether codigo is read as a product code or as a
    /// detail code.
    /// </summary>
    SingleResponse<ProdutoDetalheVendaViewModel> ObterProdutoDetalhe(Int32 codigo, OpcoesCodigoProduto opcao);
    /// <summary>
    /// Flavors of a customizable product at one size, limited to one sale platform.
    /// </summary>
    ListResponse<ProdutoDetalheVendaViewModel> ListarSabor(Int32 codProdutoPersonalizado, Int32 codTamanho, PlataformaVendaProdutos plataforma);
    ListResponse<OpcaoEnderecoModel> ListarOpcaoEndereco(Int32 codCliente);
    ListResponse<TaxaEntregaModel> ListarTaxaEntrega();
    SingleResponse<ComboItemOpcaoModel> SelecionarComboItemOpcao(Int32 codComboItem, Int32 codProdutoDetalhe);
    /// <summary>
    /// Takes the same combo item and detail codes as SelecionarComboItemOpcao but returns
    /// ComboItemInfo.
    /// </summary>
    SingleResponse<ComboItemInfo> SelecionarComboItemInfo(Int32 codComboItem, Int32 codProdutoDetalhe);
    ListResponse<ComboItemInfo> ListarComboItemInfo(Int32 codProdutoDetalhe);
    ListResponse<ComboItemEstrutura> ListarComboItemEstrutura(Int32 codProdutoDetalhe);
    SingleResponse<Boolean> VerificarPerguntasAtivas(Int32 codProdutoDetalhe);
    /// <summary>
    /// This and the next member take no arguments and answer a yes or no question about configured
    /// data.
    /// </summary>
    SingleResponse<Boolean> VerificarTamanhosAtivos();
    SingleResponse<Boolean> VerificarProdutoCadastrado();
    SingleResponse<ProdutoTamanhoVendaViewModel> SelecionarDetalheTamanhoPorProduto(Int32 codProdutoDetalhe);
    ListResponse<ProdutoTamanhoVendaViewModel> ListarDetalheTamanhoPorProduto(Int32 codProduto, PesquisaProdutoTamanhoParam param);
    ListResponse<ProdutoTamanhoVendaViewModel> ListarDetalheTamanhoPorProdutoPersonalizado(Int32 codProdutoPersonalizado, PesquisaProdutoTamanhoParam param);
    SingleResponse<TamanhoInfoViewModel> SelecionarTamanho(Int32 codTamanho);
    ListResponse<TamanhoInfoViewModel> ListarTamanhosProduto(Int32 codProduto);
    ListResponse<SelecaoProdutosCombo> ObterProdutosParaCombo();
}
