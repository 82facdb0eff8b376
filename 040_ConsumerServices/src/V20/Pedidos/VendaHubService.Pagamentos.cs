/*
 * Handles the payment side of the sales hub: checking a user's open cash register, saving and
 * deleting payments, spending and reversing cashback as order discounts, and summarizing what has
 * been paid against an order total. Each public method creates its own unit with UnitUtils.Create
 * and builds the services it needs from Factory over that same unit. Each one disconnects the unit
 * in finally, so no connection outlives a call. Write operations open a transaction after the
 * services are built and, in finally, commit or roll back based on the response's Success flag.
 * ThrowWhenFalse turns a failed inner response into an exception, so the method's catch blocks
 * return an error response instead of rethrowing.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Data;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Common.Db;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Promocoes;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        #region Pagamentos

        /// <summary>
        /// Passes the cash service's answer straight through. Any exception, including one raised
        /// while creating the unit, is logged and returned as a failed response.
        /// </summary>
        public SingleResponse<int?> VerificarCaixaAberto(int codUsuario)
        {
            // Declared outside the try so finally can reach it. It stays null if UnitUtils.Create
            // throws, which is why finally uses a null-conditional call.
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                return Factory.CriarCaixaService(unitOptions)
                    .PesquisarCaixaAberto(codUsuario);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        public SingleResponse<int?> VerificarCaixaAberto(string login)
        {
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                // Only a user whose LOGIN matches and whose ATIVO is Sim is found, so an inactive
                // login behaves like an unknown one.
                var user = unitOptions.Unit.Usuario.FindFirst(new EFFilterParam<USUARIOS>()
                {
                    Filter = r => r.LOGIN == login && r.ATIVO == OpcoesSN.Sim,
                });

                // A missing or inactive login becomes DBKeyNotFoundException, which the catch
                // below logs and wraps into the returned error response.
                if (user == null)
                    throw new DBKeyNotFoundException(login);

                return Factory.CriarCaixaService(unitOptions)
                    .PesquisarCaixaAberto(user.CODIGO);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Saves a payment through the payment service inside a transaction. The response from
        /// Salvar is returned as is.
        /// </summary>
        public SingleResponse<PagamentoDto> AdicionarPagamento(PagamentoDto dto)
        {
            // Stays null until one of the paths assigns it. Finally reads it to choose between
            // commit and rollback.
            SingleResponse<PagamentoDto> response = null;

            string trans = null;
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var service = Factory.CriarPagamentoService(unitOptions);

                // The transaction starts only after the unit and service exist, so a failure
                // before this point leaves trans null and finally skips commit and rollback.
                trans = unitOptions.Unit.StartTransaction();

                response = service.Salvar(dto);
            }
            //Validação do dto
            catch (ResponseException ex)
            {
                // A ResponseException already carries a response. It is logged and converted to
                // the typed response so its messages reach the caller.
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<PagamentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<PagamentoDto>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // Commits only when Salvar reported Success. A failed response returned
                    // without throwing is rolled back, as are both catch paths.
                    if (response?.Success == true)
                        unitOptions.Unit.CommitTransaction(trans);
                    else
                        unitOptions.Unit.RollbackTransaction(trans);
                }
                // Runs after the transaction is closed, so commit or rollback still has a live
                // unit.
                unitOptions?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Runs the order's send-queue handling on its own unit without a transaction. A failed
        /// GerenciarFilaEnvio is raised by ThrowWhenFalse and returned as an error; otherwise an
        /// empty ExecutionResponse is returned.
        /// </summary>
        public IExecutionResponse ProcessarPosPagamento(int codPedido)
        {
            IExecutionResponse response;
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                Factory.CriarComumPedidoService(unitOptions)
                    .GerenciarFilaEnvio(codPedido)
                    .ThrowWhenFalse();

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
            return response;
        }

        /// <summary>
        /// Deletes a payment and detaches it from order items in one transaction. If either call
        /// fails, neither change is committed.
        /// </summary>
        public IExecutionResponse ExcluirPagamento(int codPagamento, ExclusaoPagamentoParam param)
        {
            IExecutionResponse response = null;

            string trans = null;
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var itemService = Factory.CriarItemPedidoService(unitOptions);
                var pagamentoService = Factory.CriarPagamentoService(unitOptions);

                trans = unitOptions.Unit.StartTransaction();

                /*
                 * O item de pagamento é desvinculado e a exclusão do pagamento é iniciada.
                 */
                pagamentoService.Excluir(codPagamento, param)
                    .ThrowWhenFalse();

                // O pagamento estava ligado ao item, precisa desvincular para excluir o pagamento.
                itemService.RemoverPagamento(codPagamento)
                    .ThrowWhenFalse();

                // Reached only when both calls succeeded, so the commit in finally covers both
                // changes together.
                response = new ExecutionResponse();
            }
            //Validação do dto
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                // The declared type is IExecutionResponse, so the error paths can store a
                // SingleResponse<PagamentoDto>. Its Success flag drives the rollback below.
                response = ex.Response.ToSingleResponse<PagamentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<PagamentoDto>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // A null response means no path assigned one. That is treated like failure and
                    // rolled back.
                    if (response != null && response.Success == true)
                        unitOptions.Unit.CommitTransaction(trans);
                    else
                        unitOptions.Unit.RollbackTransaction(trans);
                }
                unitOptions?.Disconnect();
            }

            return response;
        }

        public ListResponse<PagamentoDto> ListarPagamentos(int codPedido, bool apenasAtivos)
        {
            var response = new ListResponse<PagamentoDto>();


            return response;
        }

        /// <summary>
        /// Returns true when SelecionarCodigosPedido, called with flag true, returns at least one
        /// code, and false for an empty list. A failed lookup is passed back converted to
        /// SingleResponse&lt;bool&gt;.
        /// </summary>
        public SingleResponse<bool> VerificarPagamento(int codPedido)
        {
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var response = Factory.CriarPagamentoService(unitOptions)
                    .SelecionarCodigosPedido(codPedido, true);

                if (!response.Success)
                    return response.ToSingleResponse<bool>();

                bool hasPayment = false;
                // For example, codes {12, 15} give a count of 2, so hasPayment becomes true.
                if (response.Model.Count() > 0)
                    hasPayment = true;

                return new SingleResponse<bool>(hasPayment);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Passes the item service's answer through, logging and wrapping any exception.
        /// </summary>
        public SingleResponse<bool> VerificarPagamentoItem(int codPedidoItem)
        {
            IUnitOptions unitOptions = null;

            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                return Factory.CriarItemPedidoService(unitOptions)
                    .VerificarItemComPagamento(codPedidoItem);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Spends customer cashback on an order in one transaction. The loyalty service records the
        /// use for the given list and returns an amount; that amount is applied as a fixed-value
        /// discount, and the order values are recalculated.
        /// </summary>
        public IExecutionResponse UtilizarCashback(int codPedido, UtilizacaoCashbackParam param)
        {
            IExecutionResponse response = null;

            string trans = null;
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unitOptions);
                var fidelidadeService = Factory.CriarFidelidadeService(unitOptions);

                trans = unitOptions.Unit.StartTransaction();

                var desconto = fidelidadeService.UtilizarCashback(codPedido, param.Lista);
                // Must run before the discount step, because its Model is the discount amount. On
                // failure it throws, and nothing is committed.
                desconto.ThrowWhenFalse();

                // For example, if the cashback use returns 15.00, the order gets a discount of
                // option Valor with Valor 15.00.
                var parametroDesconto = new ModificacaoDescontoParam()
                {
                    Opcao = OpcoesDesconto.Valor,
                    Valor = desconto.Model
                };

                pedidoService.ModificarDesconto(codPedido, parametroDesconto)
                    .ThrowWhenFalse();

                // Runs after ModificarDesconto so the recalculated values include the new
                // discount.
                pedidoService.AtualizarValores(codPedido)
                    .ThrowWhenFalse();

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Any exception here, including a ThrowWhenFalse from the steps above, becomes a
                // failed response. That failure makes finally roll back all three steps.
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (trans != null)
                {
                    if (response != null && response.Success)
                        unitOptions.Unit.CommitTransaction(trans);
                    else
                        unitOptions.Unit.RollbackTransaction(trans);
                }
                unitOptions?.Disconnect();
            }
            return response;
        }

        /// <summary>
        /// Mirrors UtilizarCashback in reverse. The loyalty service reverses cashback for the
        /// order, and the returned amount is applied with the EstornoValor option before the values
        /// are recalculated.
        /// </summary>
        public IExecutionResponse EstornarCashback(int codPedido, EstornoExtratoParam param)
        {
            IExecutionResponse response = null;

            string trans = null;
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unitOptions);
                var fidelidadeService = Factory.CriarFidelidadeService(unitOptions);

                trans = unitOptions.Unit.StartTransaction();

                var desconto = fidelidadeService.EstornarCashback(codPedido, param);
                desconto.ThrowWhenFalse();

                // The amount returned by the reversal drives the discount change, so the order and
                // the loyalty records move by the same value within the transaction.
                var parametroDesconto = new ModificacaoDescontoParam()
                {
                    Opcao = OpcoesDesconto.EstornoValor,
                    Valor = desconto.Model
                };

                pedidoService.ModificarDesconto(codPedido, parametroDesconto)
                    .ThrowWhenFalse();

                pedidoService.AtualizarValores(codPedido)
                    .ThrowWhenFalse();

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (trans != null)
                {
                    if (response != null && response.Success)
                        unitOptions.Unit.CommitTransaction(trans);
                    else
                        unitOptions.Unit.RollbackTransaction(trans);
                }
                unitOptions?.Disconnect();
            }
            return response;
        }

        /// <summary>
        /// Combines the customer's current cashback balance with the cashback used on this order.
        /// It only reads, so it opens no transaction.
        /// </summary>
        public SingleResponse<ResumoCashbackPedido> RetornarUsoCashbackPedido(int codPedido)
        {
            var dtoModel = new ResumoCashbackPedido();

            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var fidelidadeService = Factory.CriarFidelidadeService(unitOptions);

                var options = new EFSelectOptions<PEDIDOS>();
                var pedido = unitOptions.Unit.Pedido.Find(codPedido, options);
                // An order with no client contact cannot have a balance looked up. It raises
                // RuleValidationException, which is handled separately below.
                if (!pedido.CODIGOCONTATOCLIENTE.HasValue)
                    throw new RuleValidationException("Pedido não possui cliente atribuído");

                // The balance is read per client contact, not per order, so SaldoAtual reflects
                // the customer's overall balance.
                var cashbackAtual = fidelidadeService.RetornarSaldoCashback(pedido.CODIGOCONTATOCLIENTE.Value);
                cashbackAtual.ThrowWhenFalse();

                dtoModel.SaldoAtual = cashbackAtual.Model;

                var cashbackPedido = fidelidadeService.RetornarUsoCashbackPedido(codPedido);
                cashbackPedido.ThrowWhenFalse();

                dtoModel.UsadoNoPedido = cashbackPedido.Model;

                return new SingleResponse<ResumoCashbackPedido>(dtoModel);
            }
            catch (RuleValidationException)
            {
                // An order without a client yields a response from the parameterless constructor.
                // It carries no exception and does not include the partly filled dtoModel.
                return new SingleResponse<ResumoCashbackPedido>();
            }
            catch (Exception ex)
            {
                // Other failures, including a failed balance or usage lookup raised by
                // ThrowWhenFalse, are returned with the exception attached.
                return new SingleResponse<ResumoCashbackPedido>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Passes the item service's closed-register payment check through, logging and wrapping
        /// any exception.
        /// </summary>
        public SingleResponse<bool> VerificarPagamentoItemCaixaFechado(int codPedidoItem)
        {
            IUnitOptions unitOptions = null;

            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                return Factory.CriarItemPedidoService(unitOptions)
                    .VerificarItemComPagamentoCaixaFechado(codPedidoItem);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Total paid is the sum of payment records plus the sum of current-account entries for the
        /// order. For example, payments of 80.00 and entries of 20.00 give 100.00. It works on the
        /// caller's unit and never disconnects it, because the caller owns that unit.
        /// </summary>
        private decimal CalcularTotalPagoInternal(IUnitOptions options, int codPedido)
        {
            var pagamentoService = Factory.CriarPagamentoService(options);
            var contaCorrenteService = Factory.CriarContaCorrenteService(options);

            var totalPagamentoRequest = pagamentoService.SomarPagamentoPedido(codPedido);
            // A failed sum throws to the caller's catch instead of returning a partial total.
            totalPagamentoRequest.ThrowWhenFalse();
            var totalPagoPagamento = totalPagamentoRequest.Model;

            var totalLancamentoRequest = contaCorrenteService.SomarLancamentoPedido(codPedido);
            totalLancamentoRequest.ThrowWhenFalse();
            var totalPagoCaixa = totalLancamentoRequest.Model;

            return totalPagoPagamento + totalPagoCaixa;
        }

        /// <summary>
        /// Wraps CalcularTotalPagoInternal with its own unit for callers outside this class. Any
        /// exception becomes a logged error response.
        /// </summary>
        public SingleResponse<decimal> CalcularTotalPago(int codPedido)
        {
            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                return new SingleResponse<decimal>(CalcularTotalPagoInternal(unitOptions, codPedido));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
        }

        /// <summary>
        /// Reports whether every active payment of the order is online, based on ListarPedido
        /// called with flag true.
        /// </summary>
        public SingleResponse<bool> VerificarPagamentoOnline(int codPedido)
        {
            var response = new SingleResponse<bool>
            {
                Success = false
            };

            IUnitOptions unitOptions = null;

            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var pagamentoService = Factory.CriarPagamentoService(unitOptions);
                var contaCorrenteService = Factory.CriarContaCorrenteService(unitOptions);

                var pagamentosResponse = pagamentoService.ListarPedido(codPedido, true);
                pagamentosResponse.ThrowWhenFalse();

                // An empty or null list gives false, not the true that All returns on an empty
                // sequence. For example, online flags {true, false} give false, and {true, true}
                // give true.
                if (pagamentosResponse.Model != null && pagamentosResponse.Model.Count() > 0)
                    response.Model = pagamentosResponse.Model.All(x => x.Online);
                else
                    response.Model = false;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
            return response;
        }

        /// <summary>
        /// Summarizes an order's total, amount paid and amount remaining. When payment already
        /// meets the total, the response carries a message and Success false but still holds the
        /// summary model.
        /// </summary>
        public SingleResponse<ResumoPagamentoInfo> ResumirPagamento(int codPedido)
        {
            SingleResponse<ResumoPagamentoInfo> response;

            IUnitOptions unitOptions = null;
            try
            {
                unitOptions = UnitUtils.Create(Logger, DbSettings);

                var pedidoService = Factory.CriarPedidoService(unitOptions);

                // Edit validation runs first, so an order that fails it returns that failure
                // through ThrowWhenFalse before any totals are read.
                var opcoesValidarEdicao = new ValidarEdicaoPedidoParam(false);

                pedidoService.ValidarEdicao(codPedido, opcoesValidarEdicao)
                    .ThrowWhenFalse();

                var pedidoResponse = pedidoService.Selecionar(codPedido);
                pedidoResponse.ThrowWhenFalse();

                // A null order total is treated as 0.
                decimal valorTotalPedido = pedidoResponse.Model.ValorTotal.GetValueOrDefault();
                decimal valorPago = CalcularTotalPagoInternal(unitOptions, codPedido);

                // For example, a total of 100.00 with 60.00 paid leaves 40.00 and gives a plain
                // response. With 120.00 paid, the result is -20.00: an alert is logged and the
                // "already reached" response is used.
                decimal valorRestantePagar = valorTotalPedido - valorPago;

                if (valorRestantePagar <= decimal.Zero)
                {
                    if (valorRestantePagar < decimal.Zero)
                        Logger?.WriteAlert($"Pedido {codPedido} com pagamento superior ao total: {valorTotalPedido} x {valorPago}");

                    response = new SingleResponse<ResumoPagamentoInfo>(false, "O valor pago para o pedido já foi atingido.");
                }
                else
                {
                    response = new SingleResponse<ResumoPagamentoInfo>();
                }

                var dto = new ResumoPagamentoInfo()
                {
                    QuantidadePessoas = pedidoResponse.Model.QuantidadePessoas,
                    ValorTotal = valorTotalPedido,
                    ValorPago = valorPago,
                    ValorRestantePagar = valorRestantePagar
                };

                // Set in both branches, so the summary is available even when the response reports
                // that the paid value was reached.
                response.Model = dto;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<ResumoPagamentoInfo>();
            }
            catch (RuleValidationException ex)
            {
                // Logged by message only, unlike the general catch below, which logs the full
                // exception.
                Logger?.WriteError(ex.Message);
                response = new SingleResponse<ResumoPagamentoInfo>(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<ResumoPagamentoInfo>(ex);
            }
            finally
            {
                unitOptions?.Disconnect();
            }
            return response;
        }

        #endregion
    }
}
