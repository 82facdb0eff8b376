/*
 * Turns what the point of sale types or scans into a product or product detail.
 * PesquisarProdutoIntenal tries an exact code match first and, for input of three or more
 * characters, a name search. DecomporCodigoBarras splits a barcode into either a weighed-item code
 * plus an amount to pay or a plain EAN, and PesquisarProdutoPorCodigoBarras searches with that
 * result. The private helpers build expression filters, combined with the And extension, for rules
 * the queries share: category not deleted, product not discontinued, allowed product types, and at
 * least one sellable detail on the platform. Product config decides whether codes are matched as
 * personalized strings or integers and how weighed barcodes are laid out.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Produtos
{
    public partial class ProdutoInfoService
    {
        /// <summary>
        /// Returns the detail flag predicate for a platform. The filter starts as DESKTOP, so
        /// PDVDesktop and any value without a case here filter on DESKTOP. The callers in this file
        /// skip this helper when the platform is Nenhuma.
        /// </summary>
        private Expression<Func<PRODUTODETALHE, bool>> CriarFiltroPlataforma(PlataformaVendaProdutos plataforma)
        {
            Expression<Func<PRODUTODETALHE, bool>> filtro = r => r.DESKTOP;

            switch (plataforma)
            {
                case PlataformaVendaProdutos.ComandaMobile:
                    filtro = r => r.COMANDAMOBILE;
                    break;
                case PlataformaVendaProdutos.CardapioDigital:
                    filtro = r => r.CARDAPIODIGITAL;
                    break;
                case PlataformaVendaProdutos.MeldaNia:
                    filtro = r => r.MELDANIA;
                    break;
                case PlataformaVendaProdutos.Totem:
                    filtro = r => r.TOTEM;
                    break;
            }

            return filtro;
        }

        /// <summary>
        /// Base product filter. The category must not be deleted and DESCONTINUADO must not be "S".
        /// When validarTipoProduto is set, the product type must be in the list below. The product
        /// also needs at least one available detail: not deleted, not paused, either without a size
        /// or with a non-deleted size, and, for a known platform, enabled on it.
        /// </summary>
        private Expression<Func<PRODUTOS, bool>> CriarFiltroBaseProdutoVenda(PlataformaVendaProdutos plataforma, bool validarTipoProduto)
        {
            // The list holds int? so Contains fits the nullable CODIGOPRODUTOTIPO column and
            // becomes an IN list. A product with a null type never matches.
            var codigoProdutoTipoList = new List<int?> { 1, 4, 5 };
            Expression<Func<PRODUTOS, bool>> filtro = r => r.ETIQUETAS.DATADELETE == null && r.DESCONTINUADO != "S";

            if (validarTipoProduto)
            {
                filtro = filtro.And(r => codigoProdutoTipoList.Contains(r.CODIGOPRODUTOTIPO));
            }

            switch (plataforma)
            {
                case PlataformaVendaProdutos.PDVDesktop:
                    // A detail with no size counts as available. A sized detail also needs its
                    // PRODUTOTAMANHO row not to be deleted.
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.DESKTOP && s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
                case PlataformaVendaProdutos.ComandaMobile:
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.COMANDAMOBILE && s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
                case PlataformaVendaProdutos.CardapioDigital:
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.CARDAPIODIGITAL && s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
                case PlataformaVendaProdutos.MeldaNia:
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.MELDANIA && s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
                case PlataformaVendaProdutos.Totem:
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.TOTEM && s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
                default:
                    // An unknown platform still requires an available detail but checks no
                    // platform flag.
                    filtro = filtro.And(r => r.PRODUTODETALHE.Any(s => s.DATADELETE == null && s.DATAPAUSADO == null &&
                        (s.CODIGOPRODUTOTAMANHO == null || s.PRODUTOTAMANHO.DATADELETE == null)));
                    break;
            }

            return filtro;
        }

        /// <summary>
        /// Builds the exact-code filter on top of filtroBase. With AtivaBuscaPersonalizadaProduto
        /// on, Conteudo is passed through Truncate(15) and compared to CODIGOPERSONALIZADO.
        /// Otherwise it is used only if it parses as an int, for example "0042" becomes CODIGO ==
        /// 42. When no code filter can be built, as with "abc" in integer mode, it returns null,
        /// and the caller skips the primary query.
        /// </summary>
        private Expression<Func<PRODUTOS, bool>> CriarFiltroPrimario(Expression<Func<PRODUTOS, bool>> filtroBase, PesquisaProdutoParam param)
        {
            Expression<Func<PRODUTOS, bool>> filtroCodigo = null;
            var conteudo = param.Conteudo;

            // Conteudo is not checked for null here. The caller only calls this method when
            // Conteudo is non-empty.
            if (ConfiguracaoFlyweight.GetProdutoConfig(false).AtivaBuscaPersonalizadaProduto)
            {
                var codPersonalizado = conteudo.Truncate(15);
                filtroCodigo = r => r.CODIGOPERSONALIZADO == codPersonalizado;
            }
            else
            {
                int codigoint;
                if (int.TryParse(conteudo, out codigoint))
                {
                    filtroCodigo = r => r.CODIGO == codigoint;
                }
            }

            Expression<Func<PRODUTOS, bool>> filtro = null;
            if (filtroCodigo != null)
            {
                filtro = filtroBase.And(filtroCodigo);
            }

            return filtro;
        }

        /// <summary>
        /// An EAN match needs an exact CODIGOBARRA on a detail that is neither deleted nor paused.
        /// No product-level or platform rule is added.
        /// </summary>
        private Expression<Func<PRODUTODETALHE, bool>> CriarFiltroProdutoDetalheEAN13(string codigoEAN)
        {
            return r => r.CODIGOBARRA == codigoEAN && r.DATADELETE == null && r.DATAPAUSADO == null;
        }

        /// <summary>
        /// Builds the name search: NOME containing Conteudo, which EF turns into a LIKE pattern. It
        /// returns null for empty content so the caller skips the query.
        /// </summary>
        private Expression<Func<PRODUTOS, bool>> CriarFiltroSecundario(Expression<Func<PRODUTOS, bool>> filtroBase, PesquisaProdutoParam param)
        {
            Expression<Func<PRODUTOS, bool>> filtro = null;
            var conteudo = param.Conteudo;

            if (!string.IsNullOrEmpty(conteudo))
            {
                filtro = filtroBase.And(r => r.NOME.Contains(conteudo));
            }

            return filtro;
        }

        /// <summary>
        /// Builds a query for a product's sized details (CODIGOPRODUTOTAMANHO set, size not
        /// deleted) that are neither deleted nor paused. It adds a platform flag for the four
        /// listed platforms and sorts by PRECOVENDA ascending, cheapest size first.
        /// </summary>
        private EFSelectParam<PRODUTODETALHE> CriarFiltroProdutoDetalheTamanhoVenda(int codProduto, PlataformaVendaProdutos plataforma)
        {
            var opcef = new EFSelectParam<PRODUTODETALHE>();
            opcef.Filter = r => r.CODIGOPRODUTO == codProduto && r.DATADELETE == null && r.DATAPAUSADO == null
                && r.CODIGOPRODUTOTAMANHO != null && r.PRODUTOTAMANHO.DATADELETE == null;

            switch (plataforma)
            {
                case PlataformaVendaProdutos.PDVDesktop:
                    opcef.Filter = opcef.Filter.And(r => r.DESKTOP);
                    break;
                case PlataformaVendaProdutos.ComandaMobile:
                    opcef.Filter = opcef.Filter.And(r => r.COMANDAMOBILE);
                    break;
                case PlataformaVendaProdutos.CardapioDigital:
                    opcef.Filter = opcef.Filter.And(r => r.CARDAPIODIGITAL);
                    break;
                case PlataformaVendaProdutos.MeldaNia:
                    opcef.Filter = opcef.Filter.And(r => r.MELDANIA);
                    break;
                default:
                    break;
            }

            opcef.Order = r => r.OrderBy(p => p.PRECOVENDA);

            return opcef;
        }
        
        /// <summary>
        /// Runs up to two passes and stops at the first product found. First an exact code, then,
        /// when Conteudo has three or more characters, a name search. For example, "12" gets only
        /// the code pass. "Pizza" in integer mode has no code filter, so only the name pass runs.
        /// </summary>
        private PRODUTOS PesquisarProdutoIntenal(PesquisaProdutoParam param)
        {
            PRODUTOS produto = null;
            var opcEF = new EFFilterParam<PRODUTOS>();
            var listaResultado = new List<TiposResultadoProdutoVenda>() { TiposResultadoProdutoVenda.Primario };
            if (!string.IsNullOrEmpty(param.Conteudo) && param.Conteudo.Length >= 3)
            {
                listaResultado.Add(TiposResultadoProdutoVenda.Secundario);
            }

            foreach (var resultado in listaResultado)
            {
                bool validar = false;
                // The base filter is rebuilt on every pass because the primary builder may have
                // replaced opcEF.Filter with null. Without this, the secondary pass would start
                // from null or from the code filter.
                opcEF.Filter = CriarFiltroBaseProdutoVenda(param.Plataforma, true);
                if (resultado == TiposResultadoProdutoVenda.Primario)
                {
                    if (!string.IsNullOrEmpty(param.Conteudo))
                    {
                        opcEF.Filter = CriarFiltroPrimario(opcEF.Filter, param);
                        if (opcEF.Filter != null)
                            validar = true;
                    }
                }
                else if (resultado == TiposResultadoProdutoVenda.Secundario)
                {
                    opcEF.Filter = CriarFiltroSecundario(opcEF.Filter, param);
                    if (opcEF.Filter != null)
                        validar = true;
                }

                if (validar)
                {
                    // The query has no ordering, so when several products match a name the
                    // repository decides which one is returned.
                    produto = Options.Unit.Produto.FindFirst(opcEF);
                    if (produto != null)
                        break;
                }
            }
            return produto;
        }

        /// <summary>
        /// Derives the quantity of a weighed or measured item from the amount printed on its
        /// barcode. Items not sold by kg or litre, a null amount, or a price of zero or less all
        /// leave the quantity at 1.
        /// </summary>
        public SingleResponse<decimal> CalcularQuantidadeItemCodigoBarraInternal(IProdutoDetalheVendaInfo produto, decimal? totalPagarKg)
        {
            try
            {
                decimal quantidade = decimal.One;
                if (produto.PorKgOuLt)
                {
                    if (totalPagarKg != null && produto.PrecoVenda > decimal.Zero)
                    {
                        // Quantity is the amount divided by the unit price at three decimals,
                        // rounding halves away from zero. For example, 12.35 / 10.00 gives 1.235.
                        quantidade = System.Math.Round(totalPagarKg.Value / produto.PrecoVenda, 3, System.MidpointRounding.AwayFromZero);

                        // If the three-decimal quantity times the price, passed through
                        // TruncarValor, does not give back the amount, a fourth decimal is kept.
                        // For example, 10.00 / 7.00 is 1.429 at three decimals and 1.4286 at four.
                        if ((quantidade * produto.PrecoVenda).TruncarValor() != totalPagarKg.Value)
                            quantidade = System.Math.Round(totalPagarKg.Value / produto.PrecoVenda, 4, System.MidpointRounding.AwayFromZero);
                    }
                }

                return new SingleResponse<decimal>(quantidade);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }
        /// <summary>
        /// Accepts 13 characters, or 14 with the first one dropped. Any other length, non-numeric
        /// text or a value that parses to 0 leaves codInteiro at 0 and returns a response with no
        /// data.
        /// </summary>
        public SingleResponse<CodigoBarrasInfo> DecomporCodigoBarras(string conteudo)
        {
            try
            {
                long codInteiro = 0;

                if (conteudo?.Length == 13)
                {
                    long.TryParse(conteudo, out codInteiro);
                }
                else if (conteudo?.Length == 14)
                {
                    long.TryParse(conteudo.Remove(0, 1), out codInteiro);
                }
                
                if (codInteiro == 0L)
                {
                    return new SingleResponse<CodigoBarrasInfo>();
                }

                // Going through long removes leading zeros, so the code is padded back to 13
                // digits to keep the fixed offsets below aligned.
                var codigoEan = codInteiro.ToString("D13");
                CodigoBarrasInfo infoCodigo = null;

                var config = ConfiguracaoFlyweight.GetProdutoConfig(false);
                // Weighed-item layout: the first digit equals CodigoBarrasKgDigito, and the next
                // CodigoBarrasKgQtdCaracProd digits are the product code. The digits after that,
                // up to but not including the last (check) position, are the amount with two cents
                // digits.
                if (config.AtivarCodigoBarrasKg && codigoEan.Substring(0, 1) == config.CodigoBarrasKgDigito.ToString())
                {
                    infoCodigo = new CodigoBarrasInfo();

                    // Example with 5 product digits: for "2001230012509" the product code is
                    // "00123" and the amount digits are positions 6 to 11, "001250".
                    var codigo = codigoEan.Substring(1, config.CodigoBarrasKgQtdCaracProd);
                    if (codigo.VerificarSomenteNumeros())
                    {
                        // A numeric code goes through int so leading zeros drop ("00123" becomes
                        // "123"). It can then match an integer CODIGO in PesquisarProdutoIntenal.
                        // A non-numeric code is kept as it is.
                        codigo = codigo.ToInt32().ToString();
                    }
                    infoCodigo.CodigoProduto = codigo;

                    // The length is 12 minus the product digits minus the leading flag digit. This
                    // stops before the check digit at position 12.
                    var total = codigoEan.Substring(config.CodigoBarrasKgQtdCaracProd + 1, (12 - config.CodigoBarrasKgQtdCaracProd - 1));
                    // A comma is inserted before the last two digits, so "001250" becomes
                    // "0012,50" before ToDecimal converts it.
                    var totalDecimal = total.Insert(total.Length - 2, ",");
                    infoCodigo.TotalPagarKg = totalDecimal.ToDecimal();
                }
                else if (config.UtilizarCodigoBarrasEAN13)
                {
                    infoCodigo = new CodigoBarrasInfo
                    {
                        CodigoEAN = codigoEan
                    };
                }
                
                return new SingleResponse<CodigoBarrasInfo>(infoCodigo);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<CodigoBarrasInfo>(ex);
            }
        }

        /// <summary>
        /// A search that finds nothing returns a successful response with null data, not an error.
        /// The product is mapped with false as the second argument.
        /// </summary>
        public SingleResponse<ProdutoVendaViewModel> PesquisarProduto(PesquisaProdutoParam param)
        {
            try
            {
                ProdutoVendaViewModel info = null;
                var dbProd = PesquisarProdutoIntenal(param);
                if (dbProd != null)
                {
                    info = MapperProduto.MapToProdutoVendaViewModel(dbProd, false);
                }
                return new SingleResponse<ProdutoVendaViewModel>(info);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<ProdutoVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProdutoVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// When the barcode info has a product code, it is used and the EAN is ignored. The code
        /// goes through the same search as typed text, so a code of three or more characters can
        /// also match by name.
        /// </summary>
        public SingleResponse<ProdutoDetalheVendaViewModel> PesquisarProdutoPorCodigoBarras(PesquisaProdutoCodBarrasParam param)
        {
            try
            {
                ProdutoDetalheVendaViewModel info = null;

                if (param.Info.CodigoProduto != null)
                {
                    // Only Conteudo is set, so Plataforma keeps its default value in the base
                    // filter.
                    var opcPesquisa = new PesquisaProdutoParam()
                    {
                        Conteudo = param.Info.CodigoProduto.ToString(),
                    };

                    var produto = PesquisarProdutoIntenal(opcPesquisa);
                    if (produto != null)
                    {
                        // SelecionarPorProduto picks the detail for the product found. If it
                        // returns none, info stays null.
                        var produtoDetalhe = Options.Unit.ProdutoDetalhe.SelecionarPorProduto(produto.CODIGO);
                        if (produtoDetalhe != null)
                            info = MapperProdutoDetalhe.MapToProdutoDetalheVenda(produtoDetalhe);
                    }
                }
                else if (!string.IsNullOrEmpty(param.Info.CodigoEAN))
                {
                    var opcEF = new EFFilterParam<PRODUTODETALHE>();
                    opcEF.Filter = CriarFiltroProdutoDetalheEAN13(param.Info.CodigoEAN);
                    var produtoDetalhe = Options.Unit.ProdutoDetalhe.FindFirst(opcEF);

                    if (produtoDetalhe != null)
                        info = MapperProdutoDetalhe.MapToProdutoDetalheVenda(produtoDetalhe);
                }
                return new SingleResponse<ProdutoDetalheVendaViewModel>(info);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<ProdutoDetalheVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProdutoDetalheVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists every sellable product on the platform. The filter is the base filter with the
        /// product-type check, and the ordering comes from CriarOpcoes. Each product is mapped with
        /// the PermiteEstoqueNegativoProdutos setting, read once before the loop.
        /// </summary>
        public ListResponse<ProdutoVendaViewModel> ListarProduto(PlataformaVendaProdutos plataforma)
        {
            try
            {
                var listaProduto = new List<ProdutoVendaViewModel>();

                var opcaoProduto = ConfiguracaoFlyweight.GetProdutoConfig(false);

                var opcef = CriarOpcoes();
                opcef.Filter = CriarFiltroBaseProdutoVenda(plataforma, true);
                // The Includes and the string paths eager-load the unit, category, details, sizes
                // and personalized product together with the products.
                opcef.SelectOptions.Includes.Add(r => r.UNIDADECOMERCIALIZACAO1);
                opcef.SelectOptions.Includes.Add(r => r.ETIQUETAS);
                opcef.SelectOptions.Includes.Add(r => r.PRODUTODETALHE);
                opcef.SelectOptions.IncludeProperties.Add("PRODUTODETALHE.PRODUTOTAMANHO");
                opcef.SelectOptions.IncludeProperties.Add("PRODUTODETALHE.PRODUTOTAMANHO.PRODUTOPERSONALIZADO");
                var produtos = Options.Unit.Produto.Select(opcef);

                foreach (var dbelto in produtos)
                {
                    var elto = MapperProduto.MapToProdutoVendaViewModel(dbelto, opcaoProduto.PermiteEstoqueNegativoProdutos);
                    listaProduto.Add(elto);
                }

                return new ListResponse<ProdutoVendaViewModel>(listaProduto);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ProdutoVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// True when any product has a type other than Combo. Deleted, discontinued or paused
        /// products count as well.
        /// </summary>
        public SingleResponse<bool> VerificarProdutoCadastrado()
        {
            try
            {
                var opc = new EFFilterParam<PRODUTOS>();
                opc.Filter = r => r.CODIGOPRODUTOTIPO != (int)ProdutoTipos.Combo;

                var existe = Options.Unit.Produto.Exists(opc);
                return new SingleResponse<bool>(existe);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Looks up a detail by code without checking DATADELETE and maps it to the size view
        /// model. A missing row raises a KeyNotFoundException with no message.
        /// </summary>
        public SingleResponse<ProdutoTamanhoVendaViewModel> SelecionarDetalheTamanhoPorProduto(int codProdutoDetalhe)
        {
            try
            {
                var opcef = new EFFilterParam<PRODUTODETALHE>();
                opcef.Filter = r => r.CODIGO == codProdutoDetalhe;
                var dbProd = Options.Unit.ProdutoDetalhe.FindFirst(opcef);
                if (dbProd == null)
                {
                    throw new KeyNotFoundException();
                }
                var elto = MapperProdutoDetalhe.MapTamanhoVenda(dbProd);
                return new SingleResponse<ProdutoTamanhoVendaViewModel>(elto);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<ProdutoTamanhoVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ProdutoTamanhoVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the sized details of one customizable (PERSONALIZAVEL) product. The detail must be
        /// neither deleted nor paused, the product not discontinued, and the category and size not
        /// deleted. Sorting by PRECOVENDA puts the cheapest size first.
        /// </summary>
        public ListResponse<ProdutoTamanhoVendaViewModel> ListarDetalheTamanhoPorProduto(int codProduto, PesquisaProdutoTamanhoParam param)
        {
            try
            {
                var opcef = new EFSelectParam<PRODUTODETALHE>();
                opcef.Filter = r => r.CODIGOPRODUTO == codProduto && r.CODIGOPRODUTOTAMANHO != null &&
                    r.DATADELETE == null && r.DATAPAUSADO == null && r.PRODUTOS.PERSONALIZAVEL &&
                    r.PRODUTOS.DESCONTINUADO == Consumer.CommonObjects.OpcoesSN.Nao && r.PRODUTOS.ETIQUETAS.DATADELETE == null &&
                    r.PRODUTOTAMANHO.DATADELETE == null;

                // Nenhuma means no platform restriction. Any other value adds the flag predicate
                // from CriarFiltroPlataforma.
                if (param.Plataforma != PlataformaVendaProdutos.Nenhuma)
                {
                    var filtroPlataforma = CriarFiltroPlataforma(param.Plataforma);
                    opcef.Filter = opcef.Filter.And(filtroPlataforma);
                }

                opcef.Order = r => r.OrderBy(p => p.PRECOVENDA);

                var dbDetalhes = Options.Unit.ProdutoDetalhe.Select(opcef);
                var lista = new List<ProdutoTamanhoVendaViewModel>();

                foreach (var dbelto in dbDetalhes)
                {
                    var elto = MapperProdutoDetalhe.MapTamanhoVenda(dbelto);
                    lista.Add(elto);
                }

                return new ListResponse<ProdutoTamanhoVendaViewModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ProdutoTamanhoVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoTamanhoVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the details whose size belongs to personalized product codProdutoPersonalizado,
        /// optionally limited to one size. They are sorted by category description, then product
        /// name. This filter has no PERSONALIZAVEL check and no size DATADELETE check.
        /// </summary>
        public ListResponse<ProdutoTamanhoVendaViewModel> ListarDetalheTamanhoPorProdutoPersonalizado(int codProdutoPersonalizado, PesquisaProdutoTamanhoParam param)
        {
            try
            {
                var opcef = new EFSelectParam<PRODUTODETALHE>();
                opcef.Filter = r => r.DATADELETE == null && r.DATAPAUSADO == null &&
                    r.PRODUTOS.ETIQUETAS.DATADELETE == null && r.PRODUTOS.DESCONTINUADO == Consumer.CommonObjects.OpcoesSN.Nao &&
                    r.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO == codProdutoPersonalizado;

                if (param.CodigoTamanho.HasValue)
                {
                    // CodigoTamanho is compared only when it has a value. Otherwise every size of
                    // the personalized product is included.
                    opcef.Filter = opcef.Filter.And(r => r.CODIGOPRODUTOTAMANHO == param.CodigoTamanho);
                }

                if (param.Plataforma != PlataformaVendaProdutos.Nenhuma)
                {
                    var filtroPlataforma = CriarFiltroPlataforma(param.Plataforma);
                    opcef.Filter = opcef.Filter.And(filtroPlataforma);
                }

                opcef.Order = r => r.OrderBy(p => p.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(p => p.PRODUTOS.NOME);

                var dbDetalhes = Options.Unit.ProdutoDetalhe.Select(opcef);
                var lista = new List<ProdutoTamanhoVendaViewModel>();

                foreach (var dbelto in dbDetalhes)
                {
                    var elto = MapperProdutoDetalhe.MapTamanhoVenda(dbelto);
                    lista.Add(elto);
                }

                return new ListResponse<ProdutoTamanhoVendaViewModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ProdutoTamanhoVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoTamanhoVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// Loads a size by code with no DATADELETE check. A missing size becomes an error response
        /// through KeyNotFoundException.
        /// </summary>
        public SingleResponse<TamanhoInfoViewModel> SelecionarTamanho(int codTamanho)
        {
            try
            {
                var opcef = new EFFilterParam<PRODUTOTAMANHO>();
                opcef.Filter = r => r.CODIGO == codTamanho;

                var dbTam = Options.Unit.ProdutoTamanho.FindFirst(opcef);
                if (dbTam == null)
                {
                    throw new KeyNotFoundException();
                }

                var tam = MapperProdutoTamanho.Map(dbTam);
                return new SingleResponse<TamanhoInfoViewModel>(tam);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<TamanhoInfoViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<TamanhoInfoViewModel>(ex);
            }
        }
        /// <summary>
        /// SelecionarTamanhosProduto chooses which sizes belong to the product and in what order.
        /// Each one is mapped like in SelecionarTamanho.
        /// </summary>
        public ListResponse<TamanhoInfoViewModel> ListarTamanhosProduto(int codProduto)
        {
            try
            {
                var lista = new List<TamanhoInfoViewModel>();

                var tamanhos = Options.Unit.ProdutoTamanho.SelecionarTamanhosProduto(codProduto);
                foreach (var dbTam in tamanhos)
                {
                    var tam = MapperProdutoTamanho.Map(dbTam);
                    lista.Add(tam);
                }

                return new ListResponse<TamanhoInfoViewModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<TamanhoInfoViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<TamanhoInfoViewModel>(ex);
            }
        }
    }
}
