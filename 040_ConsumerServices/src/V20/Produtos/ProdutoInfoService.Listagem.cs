/*
 * Serves read-only listings and single lookups for the sales screens: categories (ETIQUETAS),
 * observations, technical sheet items, flavours, customer addresses, delivery fees, products and
 * product details. Each public method builds an EFSelectParam or EFFilterParam with a filter
 * expression and an ordering, runs it through a repository on Options.Unit, maps each row with
 * MapperInfo, Mapper or MapperProduto, and wraps the result in a ListResponse or SingleResponse.
 * Errors are not rethrown. A ResponseException is logged and its own Response is converted to the
 * method's return type. Any other exception is logged and wrapped. Lookups by key throw
 * KeyNotFoundException when nothing matches, so the caller gets an error response instead of empty
 * data.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System.Linq.Expressions;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Produtos
{
    public partial class ProdutoInfoService
    {
        /// <summary>
        /// Builds the category ordering from product config, which is read again on every call. It
        /// returns the ordering function without applying it, so the sort runs inside the database
        /// query that receives it.
        /// </summary>
        private Func<IQueryable<ETIQUETAS>, IOrderedQueryable<ETIQUETAS>> CreateOrderCategoriaInternal()
        {
            Func<IQueryable<ETIQUETAS>, IOrderedQueryable<ETIQUETAS>> order;

            // The stored setting is compared to the enum's description text. Any other value,
            // including null or a misspelled one, falls to the ORDEM branch.
            if (ConfiguracaoFlyweight.GetProdutoConfig(false).OrdenacaoCategorias == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Alfabetica))
            {
                order = r => r.OrderBy(s => s.DESCRICAO);
            }
            else
            {
                // DESCRICAO is the tiebreaker for equal ORDEM values. For example, "Lanches" and
                // "Bebidas", both with ORDEM 1, come out as Bebidas then Lanches.
                order = r => r.OrderBy(s => s.ORDEM).ThenBy(s => s.DESCRICAO);
            }

            return order;
        }

        /// <summary>
        /// This overload returns every category whose DATADELETE is null and always sorts it
        /// alphabetically, whatever the configured category ordering.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarCategoria()
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();

                var opcEF = new EFSelectParam<ETIQUETAS>();
                opcEF.Order = r => r.OrderBy(p => p.DESCRICAO);
                // A non-null DATADELETE marks a soft-deleted row. The other queries in this class
                // use the same test.
                opcEF.Filter = r => r.DATADELETE == null;

                var categorias = Options.Unit.Etiqueta.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// Lists only the categories of the given tipo that have something sellable on the
        /// platform, sorted by the configured category order.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarCategoria(string tipo, PlataformaVendaProdutos plataforma)
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();

                // A category passes when its TIPO matches, it is not deleted, it has a
                // non-discontinued product, and it has a product with a detail that is neither
                // paused nor deleted and is enabled for the platform. The two Any clauses are
                // evaluated separately, so different products can satisfy them. A plataforma of 0
                // skips the flag check. Otherwise the detail's DESKTOP, COMANDAMOBILE,
                // CARDAPIODIGITAL or MELDANIA flag must be true.
                Expression<Func<ETIQUETAS, bool>> predicate = r => r.TIPO == tipo && r.DATADELETE == null &&
                r.PRODUTOS.Any(s => s.DESCONTINUADO == Consumer.CommonObjects.OpcoesSN.Nao) &&
                r.PRODUTOS.Any(s => s.PRODUTODETALHE.Any(t => (t.DATAPAUSADO == null) && t.DATADELETE == null &&
                (plataforma == 0 ||
                (plataforma == PlataformaVendaProdutos.PDVDesktop && t.DESKTOP) ||
                (plataforma == PlataformaVendaProdutos.ComandaMobile && t.COMANDAMOBILE) ||
                (plataforma == PlataformaVendaProdutos.CardapioDigital && t.CARDAPIODIGITAL) ||
                (plataforma == PlataformaVendaProdutos.MeldaNia && t.MELDANIA))));

                var opcEF = new EFSelectParam<ETIQUETAS>();
                opcEF.Filter = predicate;
                // Unlike the parameterless overload, this one takes its ordering from config
                // through CreateOrderCategoriaInternal.
                opcEF.Order = CreateOrderCategoriaInternal();

                var categorias = Options.Unit.Etiqueta.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// Returns only the observations whose CODIGO is in param.CodigosSelecionados, sorted by
        /// DESCRICAO. Contains over a local collection becomes an IN list, so an empty selection
        /// returns an empty list.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarObservacao(PesquisaObservacaoParam param)
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();

                var opcEF = new EFSelectParam<OBSERVACOES>();
                opcEF.Order = r => r.OrderBy(p => p.DESCRICAO);
                opcEF.Filter = r => param.CodigosSelecionados.Contains(r.CODIGO);

                var categorias = Options.Unit.Observacao.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// Returns the observations linked to category codCategoria through the ETIQUETAS
        /// navigation. The filter works on observation rows, so an observation linked to several
        /// categories still appears once.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarObservacao(int codCategoria)
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();

                var opcEF = new EFSelectParam<OBSERVACOES>();
                opcEF.Order = r => r.OrderBy(p => p.DESCRICAO);
                opcEF.Filter = r => r.ETIQUETAS.Any(s=>s.CODIGO == codCategoria);

                var categorias = Options.Unit.Observacao.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        public ListResponse<ItemExibicaoInt32> ListarObservacaoProduto(int codProdutoDetalhe)
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();
                // The product detail's category is looked up first. The observations of that
                // category are then listed exactly as in ListarObservacao(int).
                var codcategoria = Options.Unit.ProdutoDetalhe.SelecionarCategoria(codProdutoDetalhe);

                var opcEF = new EFSelectParam<OBSERVACOES>();
                opcEF.Order = r => r.OrderBy(p => p.DESCRICAO);
                opcEF.Filter = r => r.ETIQUETAS.Any(s => s.CODIGO == codcategoria);

                var categorias = Options.Unit.Observacao.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// Returns the observations linked to any of the given categories. Each observation appears
        /// once even when it belongs to several of them.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarObservacaoCategorias(int[] codCategoriaLista)
        {
            try
            {
                var listaCategoria = new List<ItemExibicaoInt32>();
                // Distinct only shortens the IN list; duplicate codes would not change the result.
                // A null array makes Distinct throw ArgumentNullException, which the general catch
                // turns into an error response.
                var codigos = codCategoriaLista.Distinct().ToArray();

                var opcEF = new EFSelectParam<OBSERVACOES>();
                opcEF.Order = r => r.OrderBy(p => p.DESCRICAO);
                opcEF.Filter = r => r.ETIQUETAS.Any(s => codigos.Contains(s.CODIGO));

                var categorias = Options.Unit.Observacao.Select(opcEF);
                foreach (var c in categorias)
                {
                    var info = MapperInfo.MapExibicao(c);
                    listaCategoria.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaCategoria);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// The repository decides which technical sheet rows belong to the product detail and in
        /// what order. This method only maps each row to ItemExibicaoInt32.
        /// </summary>
        public ListResponse<ItemExibicaoInt32> ListarFichaTecnica(int codProdutoDetalhe)
        {
            try
            {
                var listaFicha = new List<ItemExibicaoInt32>();

                var detalhes = Options.Unit.ProdutoFicha.ListarProdutoDetalhe(codProdutoDetalhe);
                foreach (var d in detalhes)
                {
                    var info = MapperInfo.MapExibicao(d);
                    listaFicha.Add(info);
                }

                return new ListResponse<ItemExibicaoInt32>(listaFicha);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ItemExibicaoInt32>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemExibicaoInt32>(ex);
            }
        }

        /// <summary>
        /// Lists the flavours for one size of a personalized product. These are product details
        /// whose size belongs to codProdutoPersonalizado and has code codTamanho. The detail must
        /// be neither paused nor deleted, its size not deleted, and its product not discontinued.
        /// Results are sorted by product name.
        /// </summary>
        public ListResponse<ProdutoDetalheVendaViewModel> ListarSabor(int codProdutoPersonalizado, int codTamanho, PlataformaVendaProdutos plataforma)
        {
            try
            {
                var listaDetalhe = new List<ProdutoDetalheVendaViewModel>();
                var opc = new EFSelectParam<PRODUTODETALHE>()
                {
                    Filter = r => r.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO == codProdutoPersonalizado && r.PRODUTOTAMANHO.CODIGO == codTamanho &&
                        r.DATAPAUSADO == null && r.DATADELETE == null && r.PRODUTOTAMANHO.DATADELETE == null &&
                        r.PRODUTOS.DESCONTINUADO == "N"
                };

                // A platform flag is added with And only for the four platforms listed. Any other
                // value leaves the query with no platform restriction.
                switch (plataforma)
                {
                    case PlataformaVendaProdutos.PDVDesktop:
                        opc.Filter = opc.Filter.And(r => r.DESKTOP);
                        break;
                    case PlataformaVendaProdutos.ComandaMobile:
                        opc.Filter = opc.Filter.And(r => r.COMANDAMOBILE);
                        break;
                    case PlataformaVendaProdutos.CardapioDigital:
                        opc.Filter = opc.Filter.And(r => r.CARDAPIODIGITAL);
                        break;
                    case PlataformaVendaProdutos.MeldaNia:
                        opc.Filter = opc.Filter.And(r => r.MELDANIA);
                        break;
                    default:
                        break;
                }

                opc.Order = r => r.OrderBy(p=>p.PRODUTOS.NOME);

                var detalhes = Options.Unit.ProdutoDetalhe.Select(opc);
                foreach (var d in detalhes)
                {
                    // The view model is filled directly from the detail and its PRODUTOS
                    // navigation instead of through a mapper, so only these six fields are set.
                    var detalheModel = new ProdutoDetalheVendaViewModel()
                    {
                        Codigo = d.CODIGO,
                        Nome = d.PRODUTOS.NOME,
                        NomeExtendido = d.NomeExtendido,
                        CodigoCategoria = d.PRODUTOS.CODIGOETIQUETA,
                        CodigoProduto = d.PRODUTOS.CODIGO,
                        CodigoPersonalizado = d.PRODUTOS.CODIGOPERSONALIZADO
                    };
                    listaDetalhe.Add(detalheModel);
                }

                return new ListResponse<ProdutoDetalheVendaViewModel>(listaDetalhe);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ProdutoDetalheVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// Lists the addresses of contact codCliente. Rows with the highest PRINCIPAL value come
        /// first, then the rest by DESCRICAO.
        /// </summary>
        public ListResponse<OpcaoEnderecoModel> ListarOpcaoEndereco(int codCliente)
        {
            try
            {
                var opcef = new EFSelectParam<ENDERECO>();
                opcef.Filter = r => r.CODIGOCONTATO == codCliente;
                opcef.Order = r => r.OrderByDescending(s => s.PRINCIPAL).ThenBy(s => s.DESCRICAO);

                var enderecos = Options.Unit.Endereco.Select(opcef);
                var lista = new List<OpcaoEnderecoModel>();

                enderecos.ForEach(r =>
                {
                    var elto = Mapper.Map(r);
                    lista.Add(elto);
                });

                return new ListResponse<OpcaoEnderecoModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<OpcaoEnderecoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<OpcaoEnderecoModel>(ex);
            }
        }

        /// <summary>
        /// Lists delivery fees that are not discontinued and are not inside a temporary pause,
        /// sorted by DESCRICAO.
        /// </summary>
        public ListResponse<TaxaEntregaModel> ListarTaxaEntrega()
        {
            try
            {
                var lista = new List<TaxaEntregaModel>();

                // DateTime.Now, the server's local time, is captured once so every row is compared
                // to the same instant.
                DateTime dataAtual = DateTime.Now;
                var opc = new EFSelectParam<TAXAENTREGA>()
                {
                    Filter = r => (r.DESCONTINUADO != "S" && (
                    (r.PAUSATEMPORARIAINICIO == null && r.PAUSATEMPORARIAFIM == null) ||
                    r.PAUSATEMPORARIAINICIO < dataAtual && r.PAUSATEMPORARIAFIM < dataAtual ||
                    r.PAUSATEMPORARIAINICIO > dataAtual && r.PAUSATEMPORARIAFIM > dataAtual)),
                    Order = r => r.OrderBy(s => s.DESCRICAO)
                };
                var taxas = Options.Unit.TaxaEntrega.Select(opc);

                foreach (var dbelto in taxas)
                {
                    var elto = MapperInfo.MapExibicao(dbelto);
                    lista.Add(elto);
                }

                return new ListResponse<TaxaEntregaModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<TaxaEntregaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<TaxaEntregaModel>(ex);
            }
        }

        /// <summary>
        /// Loads a product by primary key. A missing product raises KeyNotFoundException with the
        /// code as its message, and the general catch turns it into an error response. The product
        /// is mapped with true as the second argument.
        /// </summary>
        public SingleResponse<ProdutoVendaViewModel> Selecionar(int codProduto)
        {
            try
            {
                var dbProd = Options.Unit.Produto.Find(codProduto);
                if (dbProd == null)
                {
                    throw new System.Collections.Generic.KeyNotFoundException(codProduto.ToString());
                }

                var elto = MapperProduto.MapToProdutoVendaViewModel(dbProd, true);
                return new SingleResponse<ProdutoVendaViewModel>(elto);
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
        /// Looks up a detail by code only. It does not check DATADELETE, so a soft-deleted detail
        /// is still returned.
        /// </summary>
        public SingleResponse<ProdutoDetalheVendaViewModel> SelecionarDetalhe(int codProdutoDetalhe)
        {
            try
            {
                var opcef = new EFFilterParam<PRODUTODETALHE>();
                opcef.Filter = r => r.CODIGO == codProdutoDetalhe;
                var dbProd = Options.Unit.ProdutoDetalhe.FindFirst(opcef);
                if (dbProd == null)
                {
                    throw new System.Collections.Generic.KeyNotFoundException(codProdutoDetalhe.ToString());
                }

                var elto = MapperInfo.MapDetalheVenda(dbProd);
                return new SingleResponse<ProdutoDetalheVendaViewModel>(elto);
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
        /// Finds the detail for a product and size, skipping deleted ones. If several match,
        /// FindFirst returns one of them without an ordering. The error message is "product -
        /// size", for example "12 - 3".
        /// </summary>
        public SingleResponse<ProdutoDetalheVendaViewModel> SelecionarDetalhe(int codProduto, int codTamanho)
        {
            try
            {
                var opcef = new EFFilterParam<PRODUTODETALHE>();
                opcef.Filter = r => r.CODIGOPRODUTO == codProduto && r.CODIGOPRODUTOTAMANHO == codTamanho && r.DATADELETE == null;
                var dbProd = Options.Unit.ProdutoDetalhe.FindFirst(opcef);
                if (dbProd == null)
                {
                    throw new System.Collections.Generic.KeyNotFoundException(string.Format("{0} - {1}", codProduto, codTamanho));
                }

                var elto = MapperInfo.MapDetalheVenda(dbProd);
                return new SingleResponse<ProdutoDetalheVendaViewModel>(elto);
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
        /// The repository chooses the complements of the given detail. Each one is mapped with
        /// MapDetalheVenda, the same shape SelecionarDetalhe returns.
        /// </summary>
        public ListResponse<ProdutoDetalheVendaViewModel> ListarComplementos(int codProdutoDetalhe)
        {
            try
            {
                var lista = new List<ProdutoDetalheVendaViewModel>();
                var detalhe = Options.Unit.ProdutoDetalhe.ListarComplementos(codProdutoDetalhe);
                foreach (var d in detalhe)
                {
                    var elto = MapperInfo.MapDetalheVenda(d);
                    lista.Add(elto);
                }

                return new ListResponse<ProdutoDetalheVendaViewModel>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ProdutoDetalheVendaViewModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheVendaViewModel>(ex);
            }
        }

        /// <summary>
        /// True when at least one size row has a null DATADELETE, false when every size is deleted
        /// or none exists.
        /// </summary>
        public SingleResponse<bool> VerificarTamanhosAtivos()
        {
            try
            {
                var opcef = new EFFilterParam<PRODUTOTAMANHO>();
                opcef.Filter = r => r.DATADELETE == null;

                var existe = Options.Unit.ProdutoTamanho.Exists(opcef);
                return new SingleResponse<bool>(existe);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }
    }
}
