/*
 * Provides cash-register (caixa) operations over the Options.Unit repositories: looking up a
 * register by key, finding a user's open register, reading one operation, recording an operation
 * and checking a register before a user is removed. A missing register raises
 * DBKeyNotFoundException. The response-returning methods catch that and every other exception, log
 * it, and return it as a failed response instead of throwing. PesquisarCaixaAberto also writes its
 * result into the shared static clsParametros.CodigoCaixaAberto. CriarOperacao validates the
 * register through SelecionarValidacaoInternal before handing the register and the new operation
 * to the repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Common.Db;
using CALVONO.Common.Extensions;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.Services.Infra;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.CaixaModels;

namespace Consumer.Services.V20.Financas
{
    /// <summary>
    /// Class CaixaService.
    /// </summary>
    /// <seealso cref="Consumer.Services.Infra.ServiceUnit" />
    /// <seealso cref="Consumer.ServiceAbstractions.Services.Financas.ICaixaService" />
    public class CaixaService : ServiceUnit, ICaixaService
    {
        #region Private

        /// <summary>
        /// Loads a register by primary key and throws DBKeyNotFoundException with the key as text
        /// when none exists, so callers can use the result without a null check; their catch blocks
        /// turn the exception into a failed response.
        /// </summary>
        private CAIXA SelecionarValidacaoInternal(int codCaixa)
        {
            CAIXA caixa = Options.Unit.Caixa.Find(codCaixa);

            if (caixa == null)
            {
                throw new DBKeyNotFoundException(codCaixa.ToString());
            }

            return caixa;
        }

        #endregion

        /// <summary>
        /// Seleciona the asynchronous.
        /// </summary>
        /// <param name="codCaixa">The cod caixa.</param>
        /// <returns>Task&lt;CAIXA&gt;.</returns>
        public async Task<CAIXA> SelecionarAsync(int codCaixa)
        {
            
            // Same lookup and not-found rule as SelecionarValidacaoInternal, but this method has
            // no catch, so the exception reaches the caller through the returned task.
            CAIXA caixa = Options.Unit.Caixa.Find(codCaixa);

            if (caixa == null)
            {
                throw new DBKeyNotFoundException(codCaixa.ToString());
            }

            // The lookup above ran synchronously, so the result is wrapped in an already-completed
            // task and awaiting it adds no asynchronous work.
            return await Task.FromResult(caixa);
        }

        /// <summary>
        /// Pesquisas the caixa aberto.
        /// </summary>
        /// <param name="codUsuario">The cod usuario.</param>
        /// <returns>SingleResponse&lt;System.Nullable&lt;int&gt;&gt;.</returns>
        public SingleResponse<int?> PesquisarCaixaAberto(int codUsuario)
        {
            SingleResponse<int?> singleResponse;
            int? codigoCaixaAberto = null;

            try
            {
                // A register counts as open when it belongs to this user and its closing date is
                // still null.
                var param = new EFSelectParam<CAIXA>()
                {
                    Filter = r => (r.CODIGOUSUARIO == codUsuario) &&
                                 (r.DATAFECHAMENTO == null)
                };

                var caixas = Options.Unit.Caixa.Select(param);

                // If the user has several open registers, the code of the first row returned is
                // used; with none, the code stays null.
                if (caixas.Count() > 0)
                {
                    codigoCaixaAberto = caixas.FirstOrDefault().CODIGO;
                }

                // Overwrites shared static state on every call, with null when no register is
                // open, so readers see the last search made for any user.
                CALVONO.Common.clsParametros.CodigoCaixaAberto = codigoCaixaAberto;

                singleResponse = new SingleResponse<int?>(codigoCaixaAberto);
            }
            catch (ResponseException e)
            {
                // A ResponseException already carries a response, so it is logged and converted to
                // the single-value form; any other exception is logged and wrapped instead.
                Logger?.WriteResponse(e.Response);
                singleResponse = e.Response.ToSingleResponse<int?>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                singleResponse = new SingleResponse<int?>(e);
            }

            return singleResponse;
        }

        public SingleResponse<CaixaOperacaoDto> PesquisaOperacaoCaixa(int codOperacao)
        {
            SingleResponse<CaixaOperacaoDto> response;

            try
            {
                var param = new EFSelectParam<CAIXAOPERACAO>()
                {
                    Filter = r => (r.CODIGO == codOperacao)
                };

                // Filters on the key, so at most one matching row is expected; with no match, null
                // is what reaches Mapper.Map.
                var caixaOperacao = Options.Unit.CaixaOperacao.Select(param).FirstOrDefault();

                response = new SingleResponse<CaixaOperacaoDto>()
                {
                    Model = Mapper.Map(caixaOperacao)
                };
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response.ToSingleResponse<CaixaOperacaoDto>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<CaixaOperacaoDto>(e);
            }

            return response;
        }

        public IExecutionResponse CriarOperacao(int codCaixa, CriacaoOperacaoParam param)
        {
            IExecutionResponse response;

            try
            {
                CAIXAOPERACAO operacao = new CAIXAOPERACAO()
                {
                    CODIGOCAIXA = codCaixa,
                    TIPO = param.Tipo,
                    CODIGOFORMAPAGAMENTO = param.CodigoFormaPagamento,
                    OBSERVACAO = param.Observacao
                };

                // Uses the caller's moment when one is given, otherwise the database server's
                // clock.
                if (param.Momento != null)
                {
                    operacao.DATAOPERACAO = param.Momento.Value;
                }
                else
                {
                    operacao.DATAOPERACAO = Options.Unit.Db.ObterDataHoraServidor();
                }

                decimal valorAjuste = 0;

                // Only the EntradaAcrescimo type is money in; every other type is recorded as an
                // outflow.
                if (param.Tipo.In(TiposMovimentacaoCaixa.EntradaAcrescimo))
                {
                    operacao.VALORENTRADA = param.Valor;
                    valorAjuste = param.Valor;
                }
                else
                {
                    operacao.VALORSAIDA = param.Valor;
                    // An outflow always lowers the balance whatever the sign of Valor: 50 and -50
                    // both give -50, while VALORSAIDA keeps the value as given. An entry of 30
                    // gives +30.
                    valorAjuste = -Math.Abs(param.Valor);
                }

                // The register is validated after the operation is built but before any repository
                // call, so an unknown codCaixa returns a failure and nothing is added.
                CAIXA caixa = SelecionarValidacaoInternal(codCaixa);

                // Only a closed register has its final balance adjusted: SALDOFINAL 100 with an
                // outflow of 50 becomes 50, and a note is appended to the observation.
                if (caixa.DATAFECHAMENTO.HasValue)
                {
                    caixa.SALDOFINAL += valorAjuste;

                    operacao.OBSERVACAO += " O valor final do caixa foi atualizado.";
                }

                // Modify is called whether or not the balance changed, then the operation is
                // added.
                Options.Unit.Caixa.Modify(caixa);
                Options.Unit.CaixaOperacao.Add(operacao);

                response = new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }

        public IExecutionResponse ValidarExclusaoUsuario(int codCaixa, int codUsuario)
        {
            IExecutionResponse response;
            
            List<string> errors = new List<string>();

            try
            {
                // Only the register's existence is checked here; an unknown code ends up in the
                // catch blocks as a failed response.
                SelecionarValidacaoInternal(codCaixa);

                // Success when no validation messages were collected; otherwise a failure that
                // lists them.
                if (errors.Count == 0)
                {
                    response = new ExecutionResponse();
                }
                else
                {
                    response = new ExecutionResponse(false, "Existem validações")
                    {
                        ErrorMessages = errors
                    }; 
                }
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }

            return response;
        }
    }
}
