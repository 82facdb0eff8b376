/*
 * Order lookups and checks for the order service: tag checks, table or tab availability, clearing
 * the mobile print flag, and loading orders as mobile, view, origin or summary models. Every
 * public method follows the same shape. Work runs inside try, and errors are turned into response
 * objects instead of being thrown. A ResponseException is logged and its own response converted,
 * DBKeyNotFoundException (where caught) is logged as an error message, and anything else is logged
 * with WriteException and wrapped. Entities come from Options.Unit.Pedido or
 * Options.CmdUnit.PedidoCmd and are turned into returned models through Mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.RetryPattern;
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using System.Linq.Expressions;
using Consumer.Common.Db;
using Consumer.Common;
using Consumer.Common.RetryPattern;
using Consumer.CommonObjects;
using Consumer.Db.Firebird;
using MeldaNia.Provider;
using Consumer.ServiceAbstractions.Services.Auth;
using Consumer.Utils.Extensions.Logging;
using Consumer.Services.Infra;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Returns true, with a message, when the order's tag is one of the two ignored tags, and
        /// false for any other tag. A null tag is replaced with an empty string, which is not in
        /// the list, so it yields false.
        /// </summary>
        public SingleResponse<bool?> VerificarProcessamentoPendente(int codPedido)
        {
            string[] tagsDesprezadas = new string[] { "M-NV", "M-P2" };
            try
            {
                string strTag = Options.CmdUnit.PedidoCmd.SelecionarTag(codPedido);
                if (tagsDesprezadas.Contains(strTag ?? ""))
                {
                    // The message tells the caller the order has not been handled yet and must
                    // wait for the mobile processing on the server.
                    return new SingleResponse<bool?>(true, "Pedido não processado pelo Consumer. Por favor, aguarde o processamento Mobile no servidor (Consumer Agent).", true);
                }
                else
                {
                    return new SingleResponse<bool?>(false);
                }
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<bool?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<bool?>(exc);
            }
        }

        /// <summary>
        /// Wraps the internal availability check in a response and measures how long it took. The
        /// start time is taken before the try so the finally block can time both successful and
        /// failed calls.
        /// </summary>
        public SingleResponse<bool> VerificarMesaComandaDisponivel(int mesaComanda)
        {
            DateTime dataInicio = DateTime.Now;
            try
            {
                return new SingleResponse<bool>(VerificarNumeroDiponivelInternal(mesaComanda));
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<bool>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<bool>(exc);
            }
            finally
            {
                // Runs on success and on both catch paths, so slow failures are also logged. Only
                // durations strictly over two seconds are reported: 2.0 seconds logs nothing,
                // while 3.4 seconds logs the table number and the seconds passed through
                // Helper.ToInt32.
                var tempExecucao = DateTime.Now - dataInicio;
                if (tempExecucao.TotalSeconds > 2D)
                {
                    var msg = String.Format(
                        "Tempo para verificar mesa {0} disponível: {1} segundos",
                        mesaComanda,
                        Helper.ToInt32(tempExecucao.TotalSeconds)
                    );
                    Logger?.WriteInfo(msg);
                }
            }
        }

        /// <summary>
        /// método para remover impressão mobile (Impressao Solicitada) no banco de dados
        /// </summary>
        /// <param name="codPedido"></param>
        /// <returns></returns>
        public IExecutionResponse RemoverImpressaoMobile(int codPedido)
        {
            try
            {
                // Loads the order by key. A missing key throws DBKeyNotFoundException, which the
                // first catch logs with WriteError and returns as a failed response.
                var pedidoDb = Options.Unit.Pedido.Find(codPedido);
                if (pedidoDb == null)
                {
                    throw new DBKeyNotFoundException(codPedido.ToString());
                }

                // The record is written only when the flag is currently set. Otherwise nothing is
                // modified and success is still returned, so repeated calls are harmless.
                if (pedidoDb.IMPRESSAOSOLICITADA == OpcoesSN.Sim)
                {
                    pedidoDb.IMPRESSAOSOLICITADA = "N";
                    Options.Unit.Pedido.Modify(pedidoDb);
                }

                return new ExecutionResponse(true);
            }
            catch (DBKeyNotFoundException exc)
            {
                Logger?.WriteError(exc.Message);
                return new ExecutionResponse(exc);
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new ExecutionResponse(exc);
            }
        }

        /// <summary>
        /// Async version of the same pattern: it awaits the internal lookup of the open order
        /// number for the table or tab. The finally block measures time including that await and
        /// logs an info message when it exceeds two seconds.
        /// </summary>
        public async Task<SingleResponse<int?>> RetornaPedidoEmAberto(int mesaComanda)
        {
            DateTime inicio = DateTime.Now;
            try
            {
                return new SingleResponse<int?>(await RetornaNumeroPedidoEmAbertolInternal(mesaComanda));
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<int?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<int?>(exc);
            }
            finally
            {
                var tempExecucao = DateTime.Now - inicio;
                if (tempExecucao.TotalSeconds > 2D)
                {
                    var msg = String.Format(
                        "Tempo para verificar mesa {0} disponível: {1} segundos",
                        mesaComanda,
                        Helper.ToInt32(tempExecucao.TotalSeconds)
                    );
                    Logger?.WriteInfo(msg);
                }
            }
        }

        #region Métodos Privados
        /// <summary>
        /// Builds one predicate from the search filters. Each item's Column picks the matching
        /// PedidoExpressao builder, and the builder receives the whole item. Columns not listed in
        /// the chain produce no expression and are ignored.
        /// </summary>
        private Expression<Func<PEDIDOS, bool>> CriarFiltroPesquisa(List<IFilterItem> filtros)
        {
            Expression<Func<PEDIDOS, bool>> filter = null;
            Expression<Func<PEDIDOS, bool>> expression;

            var exprPedido = new PedidoExpressao();

            foreach (var item in filtros)
            {
                // Reset on every pass, so an unmatched column cannot reuse the previous item's
                // expression.
                expression = null;

                if (item.Column == PedidoColunas.Codigo)
                {
                    expression = exprPedido.CriarCodigo(item);
                }
                else if (item.Column == PedidoColunas.CodigoPersonalizado)
                {
                    expression = exprPedido.CriarCodigoPersonalizado(item);
                }
                else if (item.Column == PedidoColunas.CodigoColaborador)
                {
                    expression = exprPedido.CriarCodigoColaborador(item);
                }
                else if (item.Column == PedidoColunas.Status)
                {
                    expression = exprPedido.CriarStatus(item);
                }
                else if (item.Column == PedidoColunas.NomeCliente)
                {
                    expression = exprPedido.CriarNomeCliente(item);
                }
                else if (item.Column == PedidoColunas.Logradouro)
                {
                    expression = exprPedido.CriarLogradouro(item);
                }
                else if (item.Column == PedidoColunas.Bairro)
                {
                    expression = exprPedido.CriarBairro(item);
                }
                else if (item.Column == PedidoColunas.AbertoEm)
                {
                    expression = exprPedido.CriarAbertoEm(item);
                }
                else if (item.Column == PedidoColunas.FechadoEm)
                {
                    expression = exprPedido.CriarFechadoEm(item);
                }
                else if (item.Column == PedidoColunas.ExcluidoEm)
                {
                    expression = exprPedido.CriarExcluidoEm(item);
                }
                else if (item.Column == PedidoColunas.PreparoPrevistoEm)
                {
                    expression = exprPedido.CriarPreparoPrevistoEm(item);
                }
                else if (item.Column == PedidoColunas.PreparoIniciadoEm)
                {
                    expression = exprPedido.CriarPreparoIniciadoEm(item);
                }
                else if (item.Column == PedidoColunas.SaiuEntregaEm)
                {
                    expression = exprPedido.CriarSaiuEntregaEm(item);
                }
                else if (item.Column == PedidoColunas.EntregaPrevistaEm)
                {
                    expression = exprPedido.CriarEntregaPrevistaEm(item);
                }
                else if (item.Column == PedidoColunas.EntregueEm)
                {
                    expression = exprPedido.CriarEntregueEm(item);
                }
                else if (item.Column == PedidoColunas.RetiradaPrevistaEm)
                {
                    expression = exprPedido.CriarRetiradaPrevistaEm(item);
                }
                else if (item.Column == PedidoColunas.RetiradoEm)
                {
                    expression = exprPedido.CriarRetiradoEm(item);
                }
                else if (item.Column == PedidoColunas.ProntoParaRetiradaEm)
                {
                    expression = exprPedido.CriarProntoParaRetiradaEm(item);
                }

                // Every non-null expression is appended through the And extension. Two items on
                // the same column, for example two Status filters, both become conditions of the
                // result.
                if (expression != null)
                {
                    filter = filter.And(expression);
                }
            }
            // Stays null when the list is empty or no item matched a known column.
            return filter;
        }
        #endregion

        #region Selecionar
        /// <summary>
        /// Delegates loading and validation to SelecionarValidacaoInternal, then maps the entity to
        /// the DTO. Errors raised there reach the catches below.
        /// </summary>
        public SingleResponse<PedidoDto> Selecionar(int codPedido)
        {
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido, false);
                return new SingleResponse<PedidoDto>(Mapper.Map(pedido));
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<PedidoDto>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PedidoDto>(exc);
            }
        }

        /// <summary>
        /// Looks up an open order by its number. Not finding one is not an error: the response
        /// simply carries a null model.
        /// </summary>
        public SingleResponse<PedidoMobileModel> SelecionarNumeroAberto(int numero)
        {
            try
            {
                PedidoMobileModel pedido = null;
                PEDIDOS pedidoDb = Options.Unit.Pedido.SelecionarNumeroAberto(numero);

                if (pedidoDb != null)
                {
                    pedido = Mapper.MapPedidoMobile(pedidoDb);
                }

                return new SingleResponse<PedidoMobileModel>(pedido);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<PedidoMobileModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PedidoMobileModel>(exc);
            }
        }

        /// <summary>
        /// Loads one order with the related data the view mapping reads. This includes nested paths
        /// such as the creator's contacts and the delivery address, each listed as its own include.
        /// </summary>
        public SingleResponse<PedidoVisaoModel> SelecionarVisao(int codPedido)
        {
            try
            {
                EFSelectOptions<PEDIDOS> selectopt = new EFSelectOptions<PEDIDOS>();
                selectopt.Includes.Add(r => r.CONTATOS);
                selectopt.Includes.Add(r => r.CONTATOSCOLABORADOR);
                selectopt.Includes.Add(r => r.USUARIOCRIADOR);
                selectopt.Includes.Add(r => r.USUARIOCRIADOR.CONTATOS);
                selectopt.Includes.Add(r => r.DELIVERY);
                selectopt.Includes.Add(r => r.DELIVERY.ENDERECODB);
                selectopt.Includes.Add(r => r.PEDIDOGRUPOENTREGA);
                selectopt.Includes.Add(r => r.PEDIDOCARDAPIO);
                // The entity is only read and mapped, so it is loaded without tracking.
                selectopt.TrackEntity = false;

                // A missing key throws here and is caught by the dedicated catch below, which logs
                // only the message.
                var pedidoDb = Options.Unit.Pedido.Find(codPedido, selectopt);
                if (pedidoDb == null)
                {
                    throw new DBKeyNotFoundException(codPedido.ToString());
                }
                return new SingleResponse<PedidoVisaoModel>(Mapper.MapPedidoVisao(pedidoDb));
            }
            catch (DBKeyNotFoundException exc)
            {
                Logger?.WriteError(exc.Message);
                return new SingleResponse<PedidoVisaoModel>(exc);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<PedidoVisaoModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PedidoVisaoModel>(exc);
            }
        }

        /// <summary>
        /// Returns the stored origin code of an order as a PedidoOrigens value.
        /// </summary>
        public SingleResponse<PedidoOrigens> SelecionarOrigemPedido(int codPedido)
        {
            try
            {
                var pedidoDb = Options.Unit.Pedido.Find(codPedido);
                if (pedidoDb == null)
                {
                    throw new DBKeyNotFoundException(codPedido.ToString());
                }
                // An enum cast does not check the value, so a code with no matching member still
                // comes back as its numeric enum value.
                return new SingleResponse<PedidoOrigens>((PedidoOrigens)pedidoDb.CODIGOPEDIDOORIGEM);
            }
            catch (DBKeyNotFoundException exc)
            {
                Logger?.WriteError(exc.Message);
                return new SingleResponse<PedidoOrigens>(exc);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<PedidoOrigens>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PedidoOrigens>(exc);
            }
        }

        /// <summary>
        /// Loads a summary of one order through a retry executor. A fixed strategy built with 2 and
        /// a five-second interval, together with a Firebird error detection strategy, is passed to
        /// the executor along with the lookup.
        /// </summary>
        public SingleResponse<PedidoResumoModel> SelecionarResumo(int codPedido)
        {
            EFSelectOptions<PEDIDOS> selectopt;
            try
            {
                IRetryStrategy retryStrategy = new FixedStrategy(
                    2,
                    TimeSpan.FromSeconds(5)
                );
                IErrorDetectionStrategy detectionStrategy = new FbErrorDetectionStrategy();
                IRetryExecutor retryExecutor = new RetryExecutor(Logger);

                // Only the creator user, the creator's contacts and the collaborator contacts are
                // included, a smaller set than the view lookup loads.
                selectopt = new EFSelectOptions<PEDIDOS>(false);
                selectopt.Includes.Add(r => r.USUARIOCRIADOR);
                selectopt.Includes.Add(r => r.USUARIOCRIADOR.CONTATOS);
                selectopt.Includes.Add(r => r.CONTATOSCOLABORADOR);

                return new SingleResponse<PedidoResumoModel>(
                    retryExecutor.Execute(
                        retryStrategy,
                        detectionStrategy,
                        () =>
                        {
                            // The query sits inside the lambda, so each attempt the executor makes
                            // runs a fresh Find with the same shared select options.
                            PEDIDOS pedidoDb = Options.Unit.Pedido.Find(codPedido, selectopt);
                            if (pedidoDb == null)
                            {
                                // There is no dedicated catch for this exception in this method.
                                // If it leaves the executor, it ends in one of the two catches
                                // below.
                                throw new DBKeyNotFoundException(codPedido);
                            }
                            return Mapper.MapPedidoResumo(pedidoDb);
                        }, null
                    )
                );
            }
            catch (ResponseException exc)
            {
                Logger?.WriteResponse(exc.Response);
                return exc.Response.ToSingleResponse<PedidoResumoModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<PedidoResumoModel>(exc);
            }
        }
        #endregion
    }
}
