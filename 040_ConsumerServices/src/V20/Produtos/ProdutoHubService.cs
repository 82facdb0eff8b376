/*
 * Saves and deletes a product across the product, ICMS config and stock services, and forwards
 * several list queries to the product service. Salvar and Excluir follow the same pattern. They
 * call Options.Prepare and do their reads first, then start a transaction just before the first
 * write. Any exception becomes a failed response, and finally commits or rolls back according to
 * rsp.Success before Options.Disconnect. The three service fields are created by Inicializar from
 * SrvFactory with the same Options, so it has to run before any method that uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoHubModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal;

namespace Consumer.Services.V20.Produtos
{
    public class ProdutoHubService : ServiceUnit, IProdutoHubService
    {
        /// <summary>
        /// Sub-services built in Inicializar. They stay null when SrvFactory is null, and calls
        /// through them then throw.
        /// </summary>
        private IConfigIcmsService srvConfigIcms;
        private IEstoqueService srvEstoque;
        private IProdutoService srvProduto;

        public override void Inicializar()
        {
            base.Inicializar();

            srvConfigIcms = SrvFactory?.CriarConfigIcmsService(Options);
            srvEstoque = SrvFactory?.CriarEstoqueService(Options);
            srvProduto = SrvFactory?.CriarProdutoService(Options);
        }

        public SingleResponse<SalvarProdutoResp> Salvar(ProdutoSalvarParam param)
        {
            SingleResponse<SalvarProdutoResp> rsp = null;
            string trans = null;

            try
            {
                Options.Prepare();

                // Read once so the product, every detail, stock entry and combo saved below share
                // the same Momento.
                var now = Options.Unit.Db.ObterDataHoraServidor();

                var paramSalvar = new SalvarParam
                {
                    CodigoUsuario = param.CodigoUsuario,
                    Momento = now,
                    Produto = param.Produto
                };

                // Started after Prepare and the time read. If those throw, trans stays null and
                // finally neither commits nor rolls back.
                trans = Options.Unit.StartTransaction();
                var rspSalvarProduto = srvProduto.Salvar(paramSalvar);
                // A failed response is turned into an exception here, so the catch blocks build
                // the returned response and the transaction rolls back.
                rspSalvarProduto.ThrowWhenFalse();

                // A response without a model yields 0 here.
                var codProduto = rspSalvarProduto.Model.GetValueOrDefault();
                var output = new SalvarProdutoResp { CodigoProduto = codProduto };

                if (param.ConfigIcms != null)
                {
                    // Only fills the product code when the caller left it empty, so an explicit
                    // code is kept.
                    if (!param.ConfigIcms.CodigoProduto.HasValue)
                        param.ConfigIcms.CodigoProduto = codProduto;

                    // Codigo 0 gets a default name. For product 42, a Nome of "ICMS" becomes
                    // "Prod: 42", while "Produto X" is kept because it starts with "Prod".
                    if (param.ConfigIcms.Codigo == 0)
                    {
                        if (string.IsNullOrEmpty(param.ConfigIcms.Nome) ||
                            !param.ConfigIcms.Nome.StartsWith("Prod"))
                        {
                            param.ConfigIcms.Nome = "Prod: " + codProduto;
                        }
                    }

                    srvConfigIcms.Salvar(param.ConfigIcms).ThrowWhenFalse();
                }

                // One parameter object is reused for every composition; only Detalhe changes per
                // iteration.
                var paramSalvarDetalhe = new SalvarDetalheParam
                {
                    CodigoUsuario = param.CodigoUsuario,
                    Momento = now,
                };

                // Each composition saves its detail first, and every later step in the iteration
                // is keyed by the detail code that save returns.
                foreach (var detalhe in param.Composicoes)
                {
                    paramSalvarDetalhe.Detalhe = detalhe.Detalhe;
                    var rspSalvarDetalhe = srvProduto.SalvarDetalhe(codProduto, paramSalvarDetalhe);
                    rspSalvarDetalhe.ThrowWhenFalse();

                    var codProdDetalhe = rspSalvarDetalhe.Model.GetValueOrDefault();
                    // Overwritten per iteration, so with several compositions the response carries
                    // the last detail's code.
                    output.CodigoProdutoDetalhe = codProdDetalhe;

                    if (detalhe.EntradaEstoque != null)
                    {
                        // A stock entry with detail code 0 is attached to the detail just saved.
                        if (detalhe.EntradaEstoque.CodigoProdutoDetalhe == 0)
                            detalhe.EntradaEstoque.CodigoProdutoDetalhe = codProdDetalhe;

                        if (!detalhe.EntradaEstoque.Momento.HasValue)
                            detalhe.EntradaEstoque.Momento = now; 

                        srvEstoque.LancarEntrada(detalhe.EntradaEstoque).ThrowWhenFalse();
                    }

                    // The null-conditional makes a missing list compare false, so null and empty
                    // both skip the call.
                    if (detalhe.ProdutosFicha?.Count > 0)
                    {
                        srvProduto.SalvarFichas(codProdDetalhe, detalhe.ProdutosFicha)
                                  .ThrowWhenFalse();
                    }

                    if (detalhe.ProdutosFichaExclusao?.Count > 0)
                    {
                        foreach (var fichaExcl in detalhe.ProdutosFichaExclusao)
                        {
                            // Codes of 0 or below are skipped instead of being sent for removal.
                            if (fichaExcl > 0)
                                srvProduto.RemoverFicha(fichaExcl).ThrowWhenFalse();
                        }
                    }

                    // Only null is skipped here; an empty list is still passed to
                    // VincularProdutos.
                    if (detalhe.ProdutosVincular != null)
                    {
                        srvProduto.VincularProdutos(codProdDetalhe, detalhe.ProdutosVincular)
                                  .ThrowWhenFalse();
                    }

                    if (detalhe.ComplementosVincular != null)
                    {
                        // Only the complement detail codes are passed on, not the whole items.
                        var complementos = detalhe.ComplementosVincular.Select(r => r.CodigoProdutoDetalhe).ToList();
                        srvProduto.VincularComplementos(codProdDetalhe, complementos).ThrowWhenFalse();
                    }

                    // The recalculation needs all three: the config flag, the fichas-based pricing
                    // type, and a detail code above 0 in the input. A new detail arrives with
                    // Codigo 0, so it is not recalculated on its first save.
                    if (ConfiguracaoFlyweight.GetProdutoConfig().AtualizarPrecoCustoProdutoBaseadoFichaTecnica &&
                        param.Produto.TipoProduto == ProdutoTipos.ComPrecificacaoPadraoFichaTecnica &&
                        detalhe.Detalhe.Codigo > 0) // Edição do produto
                    {
                        var rspRecalcPrecoCusto = srvProduto.AtualizarPrecoCustoFichaTecnica(codProdDetalhe);
                        rspRecalcPrecoCusto.ThrowWhenFalse();
                        // Overwritten per iteration, so it reports only the last recalculated
                        // detail's count.
                        output.QtdItensAtualizados = rspRecalcPrecoCusto.Model.GetValueOrDefault();
                    }

                    if (detalhe.Combos != null)
                    {
                        var salvarComboParam = new SalvarComboParam
                        {
                            CodigoUsuario = param.CodigoUsuario,
                            Momento = now,
                            Combos = detalhe.Combos,
                        };

                        // Each composition gets its own combo parameter with the shared user and
                        // time.
                        srvProduto.SalvarCombo(codProdDetalhe, salvarComboParam).ThrowWhenFalse();
                    }
                }

                // Reached only when no step threw, which is what lets finally commit.
                rsp = new SingleResponse<SalvarProdutoResp>(output);
            }
            catch (ResponseException rspEx)
            {
                Logger?.WriteException(rspEx);
                // Keeps the failure carried by the exception, retyped for this method's return.
                rsp = rspEx.Response.ToSingleResponse<SalvarProdutoResp>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new SingleResponse<SalvarProdutoResp>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // Commits only a fully successful save; any failed step rolls back every write
                    // made since StartTransaction.
                    if (rsp.Success)
                        Options.Unit.CommitTransaction(trans);
                    else
                        Options.Unit.RollbackTransaction(trans);
                }

                // Runs on every path, including after the rollback.
                Options.Disconnect();
            }

            return rsp;
        }
        
        public IExecutionResponse Excluir(int codProduto)
        {
            IExecutionResponse rsp = null;
            string trans = null;

            try
            {
                Options.Prepare();

                // The lookups below run outside the transaction. A missing product or detail
                // throws KeyNotFoundException, which the generic catch returns as a failed
                // response with nothing to roll back.
                var prodTb = Options.Unit.Produto.Find(codProduto);
                if (prodTb == null)
                    throw new KeyNotFoundException();

                // Personalizable products are refused before anything is written.
                if (prodTb.PERSONALIZAVEL)
                    throw new Exception("Método não aceito para produtos personalizáveis.");

                var prodDetTb = Options.Unit.ProdutoDetalhe.SelecionarPorProduto(codProduto);
                if (prodDetTb == null)
                    throw new KeyNotFoundException();

                var codDetalhe = prodDetTb.CODIGO;

                // Matches links where the detail is either the owner or the complement, so links
                // in both directions are removed.
                var prodDetCompSelParam = new EFSelectParam<PRODUTODETALHECOMPLEMENTO>
                {
                    Filter = r => r.CODIGOPRODUTODETALHE == codDetalhe || r.CODIGOPRODUTODETALHECOMPLEMENTO == codDetalhe
                };

                // Loaded before the deletions, while the detail they point to still exists.
                var prodDetCompList = Options.Unit.ProdutoDetalheComplemento.Select(prodDetCompSelParam);

                var now = Options.Unit.Db.ObterDataHoraServidor();

                trans = Options.Unit.StartTransaction();

                // Product, detail and complement links are removed in one transaction, so a
                // failure in any step undoes the earlier ones.
                srvProduto.Excluir(codProduto).ThrowWhenFalse();
                srvProduto.ExcluirDetalhe(codDetalhe, now).ThrowWhenFalse();

                foreach (var detCompTb in prodDetCompList)
                {
                    // Each link row is removed by its own key.
                    Options.Unit.ProdutoDetalheComplemento.Remove(detCompTb.CODIGO);
                }

                rsp = new ExecutionResponse();
            }
            catch (ResponseException rspEx)
            {
                Logger?.WriteException(rspEx);
                // The failure is returned as a SingleResponse, which this method exposes through
                // IExecutionResponse.
                rsp = rspEx.Response.ToSingleResponse<SalvarProdutoResp>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new SingleResponse<SalvarProdutoResp>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    if (rsp.Success)
                        Options.Unit.CommitTransaction(trans);
                    else
                        Options.Unit.RollbackTransaction(trans);
                }

                Options.Disconnect();
            }

            return rsp;
        }

        public ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheParaAtribuirEmComplemento()
        {
            return srvProduto.RetornaProdutosDetalheParaAtribuirEmComplemento();
        }

        public ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoParaAtribuirEmProduto()
        {
            return srvProduto.RetornaProdutosDetalheComplementoParaAtribuirEmProduto();
        }
        
        public ListResponse<ProdutoDetalheSelectViewModel> ListarPorTipoProduto(PesquisaListaTipoProdutoParam param)
        {
            return srvProduto.ListarPorTipoProduto(param);
        }

        public ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheAtribuidosEmComplemento(int codProdutoDetalheComplemento)
        {
            return srvProduto.RetornaProdutosDetalheAtribuidosEmComplemento(codProdutoDetalheComplemento);
        }

        public ListResponse<ProdutoDetalheSelectViewModel> RetornaProdutosDetalheComplementoAtribuidosEmProduto(int codProdutoDetalhe)
        {
            return srvProduto.RetornaProdutosDetalheComplementoAtribuidosEmProduto(codProdutoDetalhe);
        }

        /// <summary>
        /// A failed response from the product service, or any other exception, is logged and
        /// returned as a failed list. On success the list is sorted by product name.
        /// </summary>
        public ListResponse<ProdutoDetalheSelectViewModel> ListarComplementosCompartilhadosPorProdutosDetalheVenda(int[] codProdutoDetalheLista, PlataformaVendaProdutos plataforma = PlataformaVendaProdutos.Principal)
        {
            try
            {
                var apiResp = srvProduto.ListarComplementosPorProdutoDetalheVenda(codProdutoDetalheLista, plataforma);
                apiResp.ThrowWhenFalse();

                return new ListResponse<ProdutoDetalheSelectViewModel>(apiResp.Model.OrderBy(r => r.NomeProduto).ToList());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ProdutoDetalheSelectViewModel>(ex);
            }
        }

        /// <summary>
        /// The first list seeds the set and each later list is intersected into it, so duplicates
        /// drop out. For [1,2,3], [2,3,4] and [3,2] the result holds 2 and 3, in HashSet
        /// enumeration order. With no lists at all it returns an empty list.
        /// </summary>
        private static List<T> IntersectAll<T>(IEnumerable<IEnumerable<T>> lists)
        {
            HashSet<T> hashSet = null;
            foreach (var list in lists)
            {
                if (hashSet == null)
                {
                    hashSet = new HashSet<T>(list);
                }
                else
                {
                    hashSet.IntersectWith(list);
                }
            }
            if (hashSet != null) 
                return hashSet.ToList();
            return new List<T>();
        }

        /// <summary>
        /// Each criterion present adds a condition through And. With Codigos [5,7] and a
        /// ProdutoTipo set, only details 5 and 7 whose product has that type are returned. With
        /// neither present, no condition is added.
        /// </summary>
        public ListResponse<int> SelecionarCodigosProduto(PesquisaProdutoHubParam param)
        {
            try
            {
                var paramSelect = new EFSelectParam<PRODUTODETALHE>();

                if (param.Codigos?.Count() > 0)
                {
                    paramSelect.Filter = paramSelect.Filter.And(r => param.Codigos.Contains(r.CODIGO));
                }
                if (param.ProdutoTipo.HasValue)
                {
                    paramSelect.Filter = paramSelect.Filter.And(r => r.PRODUTOS.CODIGOPRODUTOTIPO == (int)param.ProdutoTipo);
                }

                var codigos = new List<int>();
                // Only the detail codes are kept from the selected rows.
                foreach (var prodTb in Options.Unit.ProdutoDetalhe.Select(paramSelect))
                {
                    codigos.Add(prodTb.CODIGO);
                }

                return new ListResponse<int>(codigos);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<int>(ex);
            }
        }

        /// <summary>
        /// Passed straight through, without the try/catch and logging used in the methods above.
        /// </summary>
        public ListResponse<ComposicaoComboDto> SelecionarCombos(int codProdutoDetalhe)
        {
            return srvProduto.SelecionarCombos(codProdutoDetalhe);
        }
    }
}
