/*
 * Read-side and single-item operations for order items. They rebuild the answers chosen during an
 * item's wizard configuration, return totals, look up, save and check single items, and list an
 * order's items either flat or grouped into a structure. Single-item work goes through
 * SelecionarValidacaoInternal, which throws RuleValidationException when the code is not found.
 * Each public method here catches exceptions and turns them into a response object: a
 * ResponseException is logged with WriteResponse and its own response is converted, and any other
 * exception is logged with WriteException. Entity queries use Options.Unit repositories, and the
 * summary and sum use Options.CmdUnit.PedidoItemCmd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CALVONO.Common;
using CALVONO.Common.Data;
using CALVONO.Common.Data.EF;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.CommonObjects;
using Consumer.Services.Infra.Filters.PedidoItens;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.ServiceAbstractions.Repositories.Models;
using Consumer.Utils.Extensions;
using System.Threading.Tasks;
using Consumer.Common.Misc.Sequences;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.RetryPattern;
using Consumer.Abstractions.RetryPattern;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects.Logging;
using Consumer.Services.Extensoes;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService :ServiceUnit, IItemPedidoService    
    {
        #region Pesquisas

        /// <summary>
        /// Flattens the item structure into one list in a fixed order: the main item's free-text
        /// notes, then the main item's complements, then for each child the child itself, its notes
        /// and its complements. A null anywhere along the loaded chain, such as the Model or
        /// Observacao.Livre, raises an exception that the catch at the end returns as a failed
        /// response.
        /// </summary>
        public ListResponse<RespostasEscolhidasEdicao> SelecionarRespostasItemEdicao(int codPedidoItem)
        {
            try
            {
                List<RespostasEscolhidasEdicao> retorno = new List<RespostasEscolhidasEdicao>();
                RespostasEscolhidasEdicao elto;
                WIZARDOPCOES op;
                string[] split;
                int? codPerg;
                ItemEstruturaModel itemEstrutura = SelecionarItemEstruturaModel(codPedidoItem).Model;


                // Notes are comma-separated. RemoveEmptyEntries drops only truly empty pieces, so
                // "a,,b" yields "a" and "b". However, "a, ,b" keeps the blank piece, which Trim
                // turns into an entry with an empty description. Note entries carry only the
                // parent detail code and the description, with no question, option or quantity.
                split = itemEstrutura.Principal.Item.Observacao.Livre.Split(new[] { "," }
        , StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < split.Length; i++)
                {
                    elto = new RespostasEscolhidasEdicao()
                    {
                      CodigoDetalhePai = itemEstrutura.Principal.Item.CodigoProdutoDetalhe,
                       Descricao=split[i].Trim(),
                    };
                    retorno.Add(elto);
                }

                foreach (var comp in itemEstrutura.Principal.Complementos)
                {
                    // Reset on every complement so a question code found for an earlier complement
                    // is not carried over to one without a selected wizard option.
                    codPerg = null;
                    if (comp.Content.CodigoOpcaoWizardSelecionada != null)
                    {
                        // The question code is not stored on the complement; it is read from the
                        // wizard option record that the complement's selected option code points
                        // to.
                        op = Options.Unit.WizardOpcao.Find(comp.Content.CodigoOpcaoWizardSelecionada.Value);
                        codPerg = op.CODIGOWIZARDPERGUNTA;
                    }
                    elto = new RespostasEscolhidasEdicao()
                    {
                        CodigoDetalhePai=itemEstrutura.Principal.Item.CodigoProdutoDetalhe,
                       CodigoPergunta=codPerg,
                       CodigoOpcao= comp.Content.CodigoOpcaoWizardSelecionada,
                       CodigoProdutoDetalhe= comp.Content.CodigoProdutoDetalhe,
                       Descricao=comp.Content.NomeProduto,
                       Quantidade=comp.Content.Quantidade,

                    };
                    retorno.Add(elto);
                }

                // Child entries, unlike complements, also carry CodigoItem, the child's own item
                // code.
                foreach (var item in itemEstrutura.Filhos)
                {
                    codPerg = null;
                    if (item.Content.Item.CodigoOpcaoWizardSelecionada != null)
                    {
                        op = Options.Unit.WizardOpcao.Find(item.Content.Item.CodigoOpcaoWizardSelecionada.Value);
                        codPerg = op.CODIGOWIZARDPERGUNTA;
                    }
                    elto = new RespostasEscolhidasEdicao()
                    {
                        CodigoDetalhePai = itemEstrutura.Principal.Item.CodigoProdutoDetalhe,
                        CodigoPergunta = codPerg,
                        CodigoOpcao = item.Content.Item.CodigoOpcaoWizardSelecionada,
                        CodigoProdutoDetalhe = item.Content.Item.CodigoProdutoDetalhe,
                        Descricao = item.Content.Item.NomeProduto,
                        Quantidade = item.Content.Item.Quantidade,
                        CodigoItem=item.Content.Item.Codigo,
                    };
                    retorno.Add(elto);

                    // A child's notes and complements use the child's detail code as
                    // CodigoDetalhePai, not the main item's. This is what lets a consumer attach
                    // them under the child instead of the main item.
                    split = item.Content.Item.Observacao.Livre.Split(new[] { "," }
       , StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < split.Length; i++)
                    {
                        elto = new RespostasEscolhidasEdicao()
                        {
                            CodigoDetalhePai = item.Content.Item.CodigoProdutoDetalhe,
                            Descricao = split[i].Trim(),
                        };
                        retorno.Add(elto);
                    }

                    foreach (var compGrupo in item.Content.Complementos)
                    {
                        // Same per-iteration reset as for the main item's complements.
                        codPerg = null;
                        if (compGrupo.Content.CodigoOpcaoWizardSelecionada != null)
                        {
                            op = Options.Unit.WizardOpcao.Find(compGrupo.Content.CodigoOpcaoWizardSelecionada.Value);
                            codPerg = op.CODIGOWIZARDPERGUNTA;
                        }
                        elto = new RespostasEscolhidasEdicao()
                        {
                            CodigoDetalhePai = item.Content.Item.CodigoProdutoDetalhe,
                            CodigoPergunta = codPerg,
                            CodigoOpcao = compGrupo.Content.CodigoOpcaoWizardSelecionada,
                            CodigoProdutoDetalhe = compGrupo.Content.CodigoProdutoDetalhe,
                            Descricao = compGrupo.Content.NomeProduto,
                            Quantidade = compGrupo.Content.Quantidade,
                        };
                        retorno.Add(elto);
                    }
                }

                return new ListResponse<RespostasEscolhidasEdicao>(retorno);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<RespostasEscolhidasEdicao>(ex);
            }
        }
      
            /// <summary>
            /// Pure delegation to the command repository; the summary is built there.
            /// </summary>
            public SingleResponse<ResumoItens> SelecionarResumoItens(int codPedido)
        {
            try
            {
                return new SingleResponse<ResumoItens>(Options.CmdUnit.PedidoItemCmd.SelecionarResumo(codPedido));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ResumoItens>(ex);
            }
        }

        public SingleResponse<decimal> SomarItensPrincipais(int codPedido)
        {
            try
            {
                // A null sum from the command is reported as 0, so callers always receive a number
                // on success.
                return new SingleResponse<decimal>(Options.CmdUnit.PedidoItemCmd.SomarItensPrincipais(codPedido) ?? 0);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }

        #region Pesquisa

        /// <summary>
        /// Builds one predicate by joining the expressions for the Codigo, CodigoPedido and
        /// ExcluidoEm columns with And. Filters on any other column are skipped. expr starts as
        /// null and is extended through the And extension, so an empty list, or a list with no
        /// recognised column, returns null.
        /// </summary>
        private Expression<Func<ITENSPEDIDO, bool>> CriarFiltroPesquisa(List<IFilterItem> filtros)
        {

            Expression<Func<ITENSPEDIDO, bool>> expr = null;
            Expression<Func<ITENSPEDIDO, bool>> param;

            var filter = new PedidoItemExpressao();
            foreach (var r in filtros)
            {
                param = null;
                if (r.Column == PedidoItemColunas.Codigo)
                {
                    param = filter.CriarCodigo(r);
                }
                else if (r.Column == PedidoItemColunas.CodigoPedido)
                {
                    param = filter.CriarCodigoPedido(r);
                }
                else if (r.Column == PedidoItemColunas.ExcluidoEm)
                {
                    param = filter.CriarExcluidoEm(r);
                }
                // param stays null for an unrecognised column, or when a creator returns null;
                // such filters are not added.
                if (param != null)
                {
                    expr = expr.And(param);
                }
            }

            return expr;
        }

        #endregion
        public SingleResponse<PedidoItemDto> Selecionar(int codPedidoItem)
        {
            try
            {
                // Not-found is raised inside SelecionarValidacaoInternal and reaches the caller
                // through the catch blocks below, not as a null model.
                var model = MapperItem.Map(SelecionarValidacaoInternal(codPedidoItem));
                return new SingleResponse<PedidoItemDto>(model);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<PedidoItemDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PedidoItemDto>(ex);
            }
        }

        /// <summary>
        /// Finds the item; a missing item is reported as a rule failure.
        /// </summary>
        private ITENSPEDIDO SelecionarValidacaoInternal(int codPedidoItem)
        {
            ITENSPEDIDO item = Options.Unit.PedidoItem.Find(codPedidoItem);
            if (item == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedidoItem));

            return item;
        }

        /// <summary>
        /// Writes the DTO onto the stored item, or inserts it when its code is not set.
        /// </summary>
        public SingleResponse<PedidoItemDto> Salvar(PedidoItemDto dto)
        {
            try
            {
                // A Codigo greater than zero means update and requires the stored item to exist.
                // Zero or a negative code creates a new entity instead.
                ITENSPEDIDO entidade = dto.Codigo > 0 ? SelecionarValidacaoInternal(dto.Codigo) : new ITENSPEDIDO();
                // The DTO is copied onto the entity before it is handed to the repository, so both
                // Modify and Add receive the filled entity.
                dto.Map(entidade);

                if (dto.Codigo > 0)
                    Options.Unit.PedidoItem.Modify(entidade);
                else
                    Options.Unit.PedidoItem.Add(entidade);

                // The response is mapped back from the entity, not echoed from the incoming DTO.
                return new SingleResponse<PedidoItemDto>(entidade.Map());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<PedidoItemDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PedidoItemDto>(ex);
            }
        }

        /// <summary>
        /// An item can be changed while it exists and is not deleted; a linked payment is handled
        /// by the caller.
        /// </summary>
        public IExecutionResponse VerificarEdicao(int codPedidoItem)
        {
            try
            {
                // The outcome of VerificarExcluido on the found item is returned unchanged; a
                // not-found item comes back as the converted ResponseException response or an
                // exception response.
                return SelecionarValidacaoInternal(codPedidoItem).VerificarExcluido(true);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// True when the item is linked to a payment.
        /// </summary>
        public SingleResponse<bool> VerificarItemComPagamento(int codPedidoItem)
        {
            try
            {
                // The payment check reports failure when a payment is linked, so its Success flag
                // is inverted. Any exception, including a not-found item, returns through the
                // single generic catch.
                return new SingleResponse<bool>(!SelecionarValidacaoInternal(codPedidoItem).VerificarPagamento().Success);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }



        public SingleResponse<PedidoItemVisaoModel> SelecionarItemVisao(int codPedidoItem)
        {
            try
            {
                ITENSPEDIDO item;

                var options = new EFSelectOptions<ITENSPEDIDO>(false);
                // The lookup is tried at most twice. After a first failure the exception is logged
                // and the thread is blocked for five seconds by Wait before one more Find. If that
                // second call throws, the outer catch returns an exception response.
                try
                {
                    item = (ITENSPEDIDO)Options.Unit.PedidoItem.Find(codPedidoItem, options);
                }
                catch (Exception e1)
                {
                    Logger?.WriteException(e1);
                    Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                    item = (ITENSPEDIDO)Options.Unit.PedidoItem.Find(codPedidoItem, options);
                }
                // The not-found check runs after the retry, so it applies to whichever attempt
                // returned.
                if (item == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedidoItem));

                var model = MapperItem.MapPedidoItemVisao(item);

                return new SingleResponse<PedidoItemVisaoModel>(model);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<PedidoItemVisaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PedidoItemVisaoModel>(ex);
            }
        }
       
        public ListResponse<PedidoItemVisaoEstrutura> ListarItemVisaoEstrutura(int codPedido, SelecaoEstruturaParam param)
        {
            var antes = DateTime.Now;
            IEnumerable<ITENSPEDIDO> itens = null;
            try
            {
                var filtroItem = new FiltroItem(param.ApenasAtivos, false, false);
                filtroItem.IgnorarItensServico = param.IgnorarItensServico;
                // Up to two attempts with five seconds between them. The error-detection strategy
                // decides, for the Firebird provider, which errors count as worth retrying.
                IRetryStrategy retryStrategy = new FixedStrategy(2, TimeSpan.FromSeconds(5));                       //strategy de 2 tentativas com 5 segundos de intervalo
                IErrorDetectionStrategy FbetectionStrategy = new Consumer.Db.Firebird.FbErrorDetectionStrategy(); //strategy de deteccao de erro conforme o provedor firebird

                IRetryExecutor retryExecutor = new RetryExecutor(Logger);

                retryExecutor.Execute(retryStrategy, FbetectionStrategy, () =>
                {
                    // itens is assigned inside the delegate, so its value comes from the attempt
                    // that completes.
                    itens = Options.Unit.PedidoItem.ListarPorPedido(codPedido, filtroItem);
                }, (ex, attempt) =>
                {
                    // Before another attempt the connection is refreshed, so the retry does not
                    // run on the connection that just failed.
                    Options.RefreshConnecion();
                });

                // The generic structure builder groups the raw items. MapPedidoItemVisao is passed
                // as the per-item mapper, so every node in the structure is a
                // PedidoItemVisaoModel.
                var retorno = new ListResponse<PedidoItemVisaoEstrutura>(CriarEstruturaVisaoInternal<PedidoItemVisaoEstrutura, PedidoItemVisaoGrupo, PedidoItemVisaoModel>(itens,MapperItem.MapPedidoItemVisao));
                var dif = DateTime.Now - antes;
                
                return retorno;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<PedidoItemVisaoEstrutura>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<PedidoItemVisaoEstrutura>(ex);
            }
        }

        public ListResponse<PedidoItemDto> ListarPedido(int codPedido, bool apenasAtivos)
        {
            try
            {
                PedidoItemDto elto;
                var filtroItem = new FiltroItem(apenasAtivos
                                                 ,false);
                // Unlike the structure listing, this query runs once with no retry.
                var result = Options.Unit.PedidoItem.ListarPorPedido(codPedido, filtroItem);
                List<PedidoItemDto> retorno = new List<PedidoItemDto>();
                // Each item is mapped through MapperItem and appended in the order the repository
                // returns them.
                Helper.ForEach(result, r =>
                {
                    elto = MapperItem.Map(r);
                    retorno.Add(elto);
                });
                return new ListResponse<PedidoItemDto>(retorno);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<PedidoItemDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<PedidoItemDto>(ex);
            }
        }


        /// <summary>
        /// Builds the predicate for printable items. An item must have the given IMPRESSO value and
        /// a product of type common or complement. It must also be a kitchen item, or belong to an
        /// order whose origin is Rappi or ChaordicRestarante. For example, a complement not flagged
        /// for the kitchen still matches when its order came from Rappi.
        /// </summary>
        private Expression<Func<ITENSPEDIDO, bool>> CriarFiltroBaseImpresso(string opcaoImpresso)
        {
            // The list is typed int? so Contains can compare it with the product's
            // CODIGOPRODUTOTIPO inside the expression.
            var tipos = new List<int?>
            {
                (int)ProdutoTipos.ProdutoComum,
                (int)ProdutoTipos.Complemento
            };

            return r => r.IMPRESSO == opcaoImpresso
                     && tipos.Contains(r.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO)
                     && (
                          r.PRODUTODETALHE.PRODUTOS.ITEMCOZINHA == OpcoesSN.Sim
                          || r.PEDIDOS.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.Rappi
                          || r.PEDIDOS.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.ChaordicRestarante
                        );
        }

        public SingleResponse<bool> VerificarItemImpresso(int codPedidoItem)
        {
            try
            {
                var filtroImpresso = CriarFiltroBaseImpresso(OpcoesSN.Sim);
                var param = new EFFilterParam<ITENSPEDIDO>();
                // The code filter is combined with the printable-item predicate for the Sim
                // option. The item therefore counts as printed only when it exists and also meets
                // every rule of CriarFiltroBaseImpresso.
                param.Filter = r => r.CODIGO == codPedidoItem;
                param.Filter = param.Filter.And(filtroImpresso);
                var existeImpresso = false;

                // A count above zero is enough; a missing item simply yields false rather than a
                // not-found error.
                if (Options.Unit.PedidoItem.Count(param) > 0)
                    existeImpresso = true;

                return new SingleResponse<bool>(existeImpresso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }



        #endregion
    }
}
