using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Core;
using Consumer.Db;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Common.Db;

namespace Consumer.Services.V20.Produtos
{
    public partial class ProdutoInfoService : ServiceUnit, IProdutoInfoService
    {
        /// <summary>
        /// Builds the product ordering from the category and product sort settings. Any combination
        /// not matched by the first three branches falls through to the last one.
        /// </summary>
        private EFSelectParam<PRODUTOS> CriarOpcoes()
        {
            var selectOpcoes = new EFSelectParam<PRODUTOS>();

            var config = ConfiguracaoFlyweight.GetProdutoConfig(false);
            
            // Both alphabetical: category description, then product name.
            if (config.OrdenacaoCategorias == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Alfabetica) &&
                config.OrdenacaoProdutos == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Alfabetica))
            {
                selectOpcoes.Order = r => r.OrderBy(p => p.ETIQUETAS.DESCRICAO).ThenBy(p => p.NOME);
            }
            else if (config.OrdenacaoCategorias == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Alfabetica) &&
                     config.OrdenacaoProdutos == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Ordem))
            {
                // Categories alphabetical, products by their own order field, with name as
                // tie-breaker.
                selectOpcoes.Order = r => r.OrderBy(p => p.ETIQUETAS.DESCRICAO).ThenBy(p => p.ORDEM).ThenBy(p => p.NOME);
            }
            else if (config.OrdenacaoCategorias == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Ordem) &&
                     config.OrdenacaoProdutos == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Ordem))
            {
                // Both by order field; descriptions and names break ties so equal order values
                // still sort the same way every time.
                selectOpcoes.Order = r => r.OrderBy(p => p.ETIQUETAS.ORDEM).ThenBy(p => p.ETIQUETAS.DESCRICAO).ThenBy(p => p.ORDEM).ThenBy(p => p.NOME);
            }

            else
            {
                // Reached for categories by order with products alphabetical, and for any setting
                // value matching neither description.
                selectOpcoes.Order = r => r.OrderBy(p => p.ETIQUETAS.ORDEM).ThenBy(p => p.ETIQUETAS.DESCRICAO).ThenBy(p => p.NOME);
            }

            return selectOpcoes;
        }
        /// <summary>
        /// Accepts either a product code or a product detail code, depending on opcao. An unknown
        /// code gives an empty response, not an error.
        /// </summary>
        public SingleResponse<ProdutoDetalheVendaViewModel> ObterProdutoDetalhe(int codigo, OpcoesCodigoProduto opcao)
        {
            try
            {
                PRODUTODETALHE detalhe = null;

                // A product code is resolved to its main detail. A product with no main detail
                // ends in the same empty response.
                if (opcao == OpcoesCodigoProduto.Produto)
                {
                    var produto = Options.Unit.Produto.Find(codigo);
                    if (produto == null)
                    {
                        return new SingleResponse<ProdutoDetalheVendaViewModel>();
                    }

                    detalhe = produto.RetornaProdutoDetalhePrincipal();
                }
                else
                {
                    detalhe = Options.Unit.ProdutoDetalhe.Find(codigo);
                }

                if (detalhe == null)
                {
                    return new SingleResponse<ProdutoDetalheVendaViewModel>();
                }

                return new SingleResponse<ProdutoDetalheVendaViewModel>(MapperInfo.MapDetalheVenda(detalhe));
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
        /// Loads one combo option and returns it unselected. A missing pair throws
        /// DBKeyNotFoundException, which the generic catch turns into an error response.
        /// </summary>
        public SingleResponse<ComboItemOpcaoModel> SelecionarComboItemOpcao(int codComboItem, int codProdutoDetalhe)
        {
            try
            {
                var opcao = Options.Unit.ComboItemOpcao.SelecionarOpcaoComboPorItem(codComboItem, codProdutoDetalhe);

                if (opcao == null)
                {
                    throw new DBKeyNotFoundException(string.Format("Código não encontrado: {0} - {1}", codComboItem, codProdutoDetalhe));
                }

                // CodigoComboItemOpcao is filled from CODIGOCOMBOITEM, the same value as the combo
                // item code.
                return new SingleResponse<ComboItemOpcaoModel>(new ComboItemOpcaoModel
                {
                    CodigoComboItemOpcao = opcao.CODIGOCOMBOITEM,
                    CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                    NomeProdutoDetalhe = opcao.PRODUTODETALHE.NomeExtendido,
                    CodigoCategoria = opcao.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA,
                    Quantidade = opcao.QUANTIDADE,
                    PrecoNoCombo = opcao.PRECONOCOMBO,
                    Selecionado = false
                });
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<ComboItemOpcaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ComboItemOpcaoModel>(ex);
            }
        }

        /// <summary>
        /// Same lookup as SelecionarComboItemOpcao, but it includes the combo item's name and
        /// required flag, and it marks the option as selected.
        /// </summary>
        public SingleResponse<ComboItemInfo> SelecionarComboItemInfo(int codComboItem, int codProdutoDetalhe)
        {
            try
            {
                var opcao = Options.Unit.ComboItemOpcao.SelecionarOpcaoComboPorItem(codComboItem, codProdutoDetalhe);

                if (opcao == null)
                {
                    throw new DBKeyNotFoundException(string.Format("Código não encontrado: {0} - {1}", codComboItem, codProdutoDetalhe));
                }

                return new SingleResponse<ComboItemInfo>(new ComboItemInfo()
                {
                    CodigoComboItem = opcao.CODIGOCOMBOITEM,
                    CodigoComboItemOpcao = opcao.CODIGOCOMBOITEM,
                    NomeComboItem = opcao.COMBOITEM.NOME,
                    Obrigatorio = opcao.COMBOITEM.OBRIGATORIO,
                    CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                    NomeProdutoDetalhe = opcao.PRODUTODETALHE.NomeExtendido,
                    CodigoCategoria = opcao.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA,
                    Quantidade = opcao.QUANTIDADE,
                    PrecoNoCombo = opcao.PRECONOCOMBO,
                    Selecionado = true
                });
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToSingleResponse<ComboItemInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ComboItemInfo>(ex);
            }
        }

        /// <summary>
        /// Flattens every option of every combo item into one list. Each row carries a label
        /// numbered per combo item, so all options of the second item read "02. name".
        /// </summary>
        public ListResponse<ComboItemInfo> ListarComboItemInfo(int codProdutoDetalhe)
        {
            try
            {
                // sequenciaItem only goes up when the combo item code changes between consecutive
                // rows. The numbering is right only if ListarOpcoesCombo returns options grouped
                // by item.
                int sequenciaItem = 0;
                int? codigoComboItemAtualizado = null;

                var opcoes = Options.Unit.ComboItemOpcao.ListarOpcoesCombo(codProdutoDetalhe);
                var lista = new List<ComboItemInfo>();

                foreach (var opcao in opcoes)
                {
                    // The first row always starts a new group because codigoComboItemAtualizado
                    // starts as null.
                    if (opcao.CODIGOCOMBOITEM != codigoComboItemAtualizado)
                    {
                        codigoComboItemAtualizado = opcao.CODIGOCOMBOITEM;
                        sequenciaItem += 1;
                    }

                    var info = new ComboItemInfo()
                    {
                        CodigoComboItem = opcao.CODIGOCOMBOITEM,
                        CodigoComboItemOpcao = opcao.CODIGOCOMBOITEM,
                        NomeComboItem = opcao.COMBOITEM.NOME,
                        Obrigatorio = opcao.COMBOITEM.OBRIGATORIO,
                        CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                        NomeProdutoDetalhe = opcao.PRODUTODETALHE.NomeExtendido,
                        CodigoCategoria = opcao.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA,
                        Quantidade = opcao.QUANTIDADE,
                        PrecoNoCombo = opcao.PRECONOCOMBO,
                        Selecionado = false,
                        RotuloComboItem = sequenciaItem.ToString().PreencherComZerosEsquerda(2) + ". " + opcao.COMBOITEM.NOME
                    };
                    lista.Add(info);
                }

                return new ListResponse<ComboItemInfo>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ComboItemInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ComboItemInfo>(ex);
            }
        }

        /// <summary>
        /// Returns the combo as items, each holding its options. It fails with a rule message if
        /// the combo has no items, or if any single item has no options.
        /// </summary>
        public ListResponse<ComboItemEstrutura> ListarComboItemEstrutura(int codProdutoDetalhe)
        {
            var listaComboItemEstrutura = new List<ComboItemEstrutura>();
            ComboItemEstrutura comboItemEstrutura;
            int seqItem = 0;

            try
            {
                var comboitens = Options.Unit.ComboItem.ListarItensCombo(codProdutoDetalhe);

                // An empty combo is rejected here instead of being returned as an empty list, so
                // the caller cannot sell a combo it cannot fill.
                if (!comboitens.Any())
                {
                    throw new Consumer.CommonObjects.RuleValidationException("Combo não possui itens configurados para venda.");
                }

                foreach (var comboitem in comboitens)
                {
                    var comboItemOpcoes = Options.Unit.ComboItemOpcao.ListarOpcoesItem(comboitem.CODIGO);

                    // One item with no options aborts the whole structure, so no partial combo is
                    // ever returned.
                    if (!comboItemOpcoes.Any())
                    {
                        throw new Consumer.CommonObjects.RuleValidationException("Não é possível selecionar esse combo pois uma ou mais opções não tem produtos disponíveis para venda.");
                    }

                    comboItemEstrutura = new ComboItemEstrutura()
                    {
                        ComboItem = new ComboItemModel
                        {
                            CodigoComboItem = comboitem.CODIGO,
                            NomeComboItem = comboitem.NOME,
                            Obrigatorio = comboitem.OBRIGATORIO,
                            RotuloComboItem = string.Format("{0}. {1}", ++seqItem, comboitem.NOME)
                        },
                        ComboItemOpcoes = new List<ComboItemOpcaoModel>()
                    };

                    foreach (var opcao in comboItemOpcoes)
                    {
                        var opcaoCombo = new ComboItemOpcaoModel
                        {
                            CodigoComboItemOpcao = opcao.CODIGOCOMBOITEM,
                            CodigoProdutoDetalhe = opcao.CODIGOPRODUTODETALHE,
                            NomeProdutoDetalhe = opcao.PRODUTODETALHE.NomeExtendido,
                            CodigoCategoria = opcao.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA,
                            Quantidade = opcao.QUANTIDADE,
                            PrecoNoCombo = opcao.PRECONOCOMBO,
                            Selecionado = false
                        };

                        comboItemEstrutura.ComboItemOpcoes.Add(opcaoCombo);
                    }

                    listaComboItemEstrutura.Add(comboItemEstrutura);
                }

                return new ListResponse<ComboItemEstrutura>(listaComboItemEstrutura);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<ComboItemEstrutura>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ComboItemEstrutura>(ex);
            }
        }

        /// <summary>
        /// Lists the details that may be chosen as combo contents: only the two types in tipos,
        /// excluding kilo and litre units and excluding deleted details and sizes.
        /// </summary>
        public ListResponse<SelecaoProdutosCombo> ObterProdutosParaCombo()
        {
            try
            {
                var tipos = new List<int?> { (int)TipoProdutoDescriptions.Produto, (int)TipoProdutoDescriptions.PorQuantidade };
                var opcEF = new EFSelectParam<PRODUTODETALHE>()
                {
                    Filter = r => tipos.Contains(r.PRODUTOS.CODIGOPRODUTOTIPO) &&
                        r.PRODUTOS.UNIDADECOMERCIALIZACAO1.SIGLA != UnidadesComercializacao.Quilo &&
                        r.PRODUTOS.UNIDADECOMERCIALIZACAO1.SIGLA != UnidadesComercializacao.Litro &&
                        r.DATADELETE == null &&
                        r.PRODUTOTAMANHO.DATADELETE == null
                };
                opcEF.Order = r => r.OrderBy(s => s.PRODUTOS.ETIQUETAS.DESCRICAO).ThenBy(s => s.PRODUTOS.NOME);
                var produtos = Options.Unit.ProdutoDetalhe.Select(opcEF);

                var lista = new List<SelecaoProdutosCombo>();
                foreach (var r in produtos)
                {
                    var info = new SelecaoProdutosCombo()
                    {
                        CodigoProdutoDetalhe = r.CODIGO,
                        Nome = r.PRODUTOS.NOME,
                        NomeExtendido = r.NomeExtendido,
                        Categoria = r.PRODUTOS.ETIQUETAS.DESCRICAO,
                        PrecoVendaOriginal = r.PRECOVENDA,
                        Selecionado = false
                    };
                    lista.Add(info);
                }

                return new ListResponse<SelecaoProdutosCombo>(lista);
            }
            catch (ResponseException exe)
            {
                Logger?.WriteResponse(exe.Response);
                return exe.Response.ToListResponse<SelecaoProdutosCombo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<SelecaoProdutosCombo>(ex);
            }
        }
    }
}
