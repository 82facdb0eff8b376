/*
 * Exposes order operations as one-call entry points. Each method opens its own unit with
 * UnitUtils.Create, builds a service from Factory bound to that unit, delegates to it, and
 * disconnects the unit in finally whatever the outcome. Exceptions are logged and turned into
 * error responses instead of propagating. VincularColaborador and AtualizarTaxaDesconto also start
 * a transaction on the unit and commit or roll it back in finally depending on the final response.
 * SelecionarVisao also attaches delivery integration data to delivery orders and records its
 * elapsed time.
 */
using System;
using System.Diagnostics;
using Consumer.Abstractions.Data.V2;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Services.V20;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        #region Consulta

        /// <summary>
        /// ThrowWhenFalse turns a failed service response into an exception, so the caller gets an
        /// error response rebuilt in the catch; on success only Model is copied into a fresh
        /// response.
        /// </summary>
        public SingleResponse<PedidoDto> Selecionar(int codPedido)
        {
            // Declared outside try and set to null so that finally can skip Disconnect when
            // UnitUtils.Create itself throws.
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                var retorno = pedidoService.Selecionar(codPedido).ThrowWhenFalse();

                return new SingleResponse<PedidoDto>(retorno.Model);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<PedidoDto>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        /// <summary>
        /// Creates a unit and disconnects it afterwards, like Selecionar.
        /// </summary>
        public SingleResponse<PedidoMobileModel> SelecionarNumeroAberto(int numero)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // The service response is returned as is, so its failure details reach the caller
                // unchanged, unlike Selecionar.
                return pedidoService.SelecionarNumeroAberto(numero);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<PedidoMobileModel>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        /// <summary>
        /// The response is assigned rather than returned inside try, so the stopwatch stop and
        /// Execution.Register run after finally on both the success and the error path.
        /// </summary>
        public SingleResponse<PedidoVisaoModel> SelecionarVisao(int codPedido)
        {
            var stopWatch = Stopwatch.StartNew();
            SingleResponse<PedidoVisaoModel> response;
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);
                // A failed lookup throws here, which skips the delivery enrichment and goes
                // straight to the catch.
                var retorno = pedidoService.SelecionarVisao(codPedido).ThrowWhenFalse();

                var pedido = retorno.Model;

                // Only orders whose origin is Delivery trigger the extra integration lookup; other
                // origins are returned as the service built them.
                if (pedido.OrigemEnum == PedidoOrigens.Delivery)
                {
                    var deliveryDataResponse =
                        GetServiceCreator()
                            .CriarDeliveryHubDataService()
                            .BuscarOrderIntegrationPorPedido(codPedido);

                    // A failed integration lookup is only logged; the order is still returned
                    // successfully.
                    if (!deliveryDataResponse.Success)
                        Logger?.WriteResponse(deliveryDataResponse);

                    // Mapping depends only on Model being present, not on Success, so a response
                    // carrying both a failure and a model still fills Integracao.
                    if (deliveryDataResponse.Model != null)
                    {
                        pedido.Integracao = MapperIntegracao.MapPedidoIntegracao(deliveryDataResponse.Model);
                    }
                }

                response = new SingleResponse<PedidoVisaoModel>(pedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                response = new SingleResponse<PedidoVisaoModel>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }

            // Stopped after finally, so the measured time includes disconnecting the unit and any
            // exception handling.
            stopWatch.Stop();
            Execution.Register(this, stopWatch.Elapsed);

            return response;
        }

        public ListResponse<PedidoDto> Pesquisar(PesquisaPedidoParam param)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // Pass-through: the search response, success or failure, is returned unchanged.
                return pedidoService.Pesquisar(param);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<PedidoDto>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        public ListResponse<PedidoDeliveryInfo> PesquisarPedidoDelivery(PesquisaPedidoParam param)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // Delegates to PesquisarDeliveryInfo, which returns delivery summaries rather than
                // full order DTOs.
                return pedidoService.PesquisarDeliveryInfo(param);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<PedidoDeliveryInfo>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        #endregion

        #region Conta

        public ListResponse<HistoricoPedidoModel> ListarHistoricoPedidos(int codCliente, int qtdExibir)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);
                // History is always restricted to finished orders; qtdExibir is forwarded
                // untouched as QuantidadeSelecao, so a caller asking for 5 gets a parameter with
                // QuantidadeSelecao 5.
                var pedidosParam = new ListagemHistoricoParam()
                {
                    ApenasFinalizados = true,
                    QuantidadeSelecao = qtdExibir,
                };

                return pedidoService.ListarHistorico(codCliente, pedidosParam);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<HistoricoPedidoModel>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        #endregion

        #region Colaborador

        /// <summary>
        /// Runs the collaborator change inside a transaction on the unit; the outcome in response
        /// decides commit or rollback in finally.
        /// </summary>
        public IExecutionResponse VincularColaborador(int codPedido, AtualizacaoColaboradorParam param)
        {
            IExecutionResponse response = null;
            string unitOfWorkKey = null;
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // Started after the service is created; a non-null key is what tells finally that
                // a transaction is open.
                unitOfWorkKey = ((IUnitOfWork)unit.Unit).StartTransaction();

                // Stored in response before returning so that finally, which runs after the return
                // value is fixed, can read Success.
                response = pedidoService.AlterarColaborador(codPedido, param);

                return response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                response = new ExecutionResponse(ex);

                return response;
            }
            finally
            {
                // A null key means Create, the service factory or StartTransaction failed first,
                // so there is nothing to commit or roll back.
                if (unitOfWorkKey != null)
                {
                    // Commit only on success; a failed response returned normally by
                    // AlterarColaborador also rolls back, and the caller still receives that
                    // failed response.
                    if (response != null && response.Success)
                        ((IUnitOfWork)unit.Unit).CommitTransaction(unitOfWorkKey);
                    else
                        ((IUnitOfWork)unit.Unit).RollbackTransaction(unitOfWorkKey);
                }

                unit?.Disconnect();
            }
        }
        #endregion

        #region Observação

        /// <summary>
        /// Not wrapped in a transaction; the unit is disconnected afterwards.
        /// </summary>
        public IExecutionResponse AtualizarObservacao(int codPedido, string observacao)
        {
            // No transaction is started here, so the change relies on whatever AlterarObservacao
            // does with the unit itself.
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                return pedidoService.AlterarObservacao(codPedido, observacao);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        #endregion

        #region Tag

        public IExecutionResponse AtribuirTag(int codPedido, string tag)
        {
            IExecutionResponse response = null;
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // The service response is checked only for success; on success it is discarded and
                // a new empty ExecutionResponse is returned.
                pedidoService.AtribuirTag(codPedido, tag).ThrowWhenFalse();

                response = new ExecutionResponse();

                return response;
            }
            catch (ResponseException ex)
            {
                // A service failure raised by ThrowWhenFalse is logged as a response and its
                // original response is returned, keeping the service's error details instead of
                // wrapping the exception.
                Logger?.WriteResponse(ex.Response);

                response = ex.Response;

                return response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }
        #endregion

        #region Valores
        /// <summary>
        /// Applies the service fee and the discount in one transaction, so either both changes are
        /// committed or neither is.
        /// </summary>
        public IExecutionResponse AtualizarTaxaDesconto(int codPedido, AtualizacaoTaxaDescontoParam param)
        {
            IExecutionResponse response = null;
            string unitOfWorkKey = null;
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                unitOfWorkKey = ((IUnitOfWork)unit.Unit).StartTransaction();

                // Order matters: the fee is applied first, and if it fails ThrowWhenFalse throws
                // before the discount runs. If the fee succeeds but the discount fails, response
                // becomes that failure and finally rolls back the fee too.
                pedidoService.AplicarTaxaServico(codPedido, param.TaxaServico).ThrowWhenFalse();
                pedidoService.AplicarDesconto(codPedido, param.Desconto).ThrowWhenFalse();

                response = new ExecutionResponse();

                return response;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                response = ex.Response;

                return response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                response = new ExecutionResponse(ex);

                return response;
            }
            finally
            {
                // Same rule as in VincularColaborador: commit only when the final response
                // succeeded, otherwise roll back.
                if (unitOfWorkKey != null)
                {
                    if (response != null && response.Success)
                        ((IUnitOfWork)unit.Unit).CommitTransaction(unitOfWorkKey);
                    else
                        ((IUnitOfWork)unit.Unit).RollbackTransaction(unitOfWorkKey);
                }

                unit?.Disconnect();
            }
        }
        #endregion

        #region Mesas
        public SingleResponse<bool> VerificarMesaComandaDisponivel(int mesaComanda)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // Pass-through of the availability check; the service response is returned
                // unchanged.
                return pedidoService.VerificarMesaComandaDisponivel(mesaComanda);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }
        #endregion

        #region Entrega

        /// <summary>
        /// Two dependent steps without a transaction: the delivery fee is applied and, only if that
        /// succeeds, the order values are recalculated.
        /// </summary>
        public IExecutionResponse AlterarSomenteValorTaxaEntrega(int codPedido, double? valorTaxaEntrega)
        {
            IExecutionResponse response = null;
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPedidoService(unit);

                response = service.AplicarTaxaEntrega(codPedido, valorTaxaEntrega);

                // On success the recalculation response replaces the fee response, so the caller
                // sees the outcome of AtualizarValores; on failure the fee response is returned
                // and no recalculation runs.
                if (response.Success)
                    response = service.AtualizarValores(codPedido);

                return response;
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
            finally
            {
                unit?.Disconnect();
            }
        }

        public IExecutionResponse CriarMensagensAppEntregador(int codPedido)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                // Uses the common order service rather than the order service the other methods
                // build.
                var retorno = Factory.CriarComumPedidoService(unit).GerenciarFilaEnvioComEntregadorAtual(codPedido);

                return retorno;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The error comes back as a SingleResponse<bool>, which the method returns through
                // its IExecutionResponse return type.
                return new SingleResponse<bool>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        #endregion

        #region Mesas

        public SingleResponse<Mesas> ListarMesas(int? numeroMesaOuComanda)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // The nullable number is forwarded as is; how null is handled is up to the
                // service.
                return pedidoService.ListarMesas(numeroMesaOuComanda);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<Mesas>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        public async System.Threading.Tasks.Task<SingleResponse<int?>> RetornaPedidoEmAberto(int mesaComanda)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unit);

                // Awaiting inside try keeps the unit connected until the query completes and lets
                // exceptions from the task reach the catch; returning the task without awaiting
                // would let finally disconnect while it was still running.
                return await pedidoService.RetornaPedidoEmAberto(mesaComanda);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<int?>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }

        #endregion
    }
}
