/*
 * Stores, reads and deletes per-station configuration values, each addressed by the triple of
 * station code, group and parameter. Every save overload goes through SalvarInternal. It looks the
 * triple up and either builds a new CONFIGESTACAO row or updates the one it finds, stamping it
 * with the database server's clock. Reads go through RetornarConfiguracaoInternal, which logs the
 * triple on failure and rethrows, so the public Selecionar overloads can turn data errors into
 * responses through DbErrorHandler. The public methods return a response object carrying success
 * or failure instead of throwing.
 */
using System;
using Consumer.Abstractions.Data.V2;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions;
using System.Collections.Generic;
using CALVONO.Consumer.Data.Entities;
using System.Data;
using ConfiguracaoEstacaoModels = Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoEstacaoModels;

namespace Consumer.Services.V20.Configuracoes
{
    public class ConfigEstacaoService : ServiceUnit, IConfigEstacaoService
    {
        #region Métodos de Salvar Config

        /// <summary>
        /// Upsert for one triple: an existing row keeps its identity and gets DATAUPDATE, while a
        /// missing one is created with DATAINSERT. In both cases VALOR is replaced. Exceptions are
        /// not caught here, so each caller decides how to report them.
        /// </summary>
        private void SalvarInternal(ConfiguracaoEstacaoModels.ParametroEstacao param, string valor)
        {
            bool novo = false;

            // Server time is read once per save, so DATAINSERT or DATAUPDATE comes from the
            // database clock rather than the local machine's.
            var dateServer = Options.Unit.Db.ObterDataHoraServidor();
            var config = Options.Unit.ConfigEstacao.Selecionar(param.CodigoEstacao, param.Grupo, param.Parametro);
            // A null lookup result means no row exists for the triple. The novo flag then records
            // that Add, not Modify, is needed further down.
            if (config == null)
            {
                novo = true;
                config = new CONFIGESTACAO()
                {
                    CODIGOESTACAO = param.CodigoEstacao,
                    GRUPO = param.Grupo,
                    PARAMETRO = param.Parametro,
                    DATAINSERT = dateServer
                };
            }
            else
            {
                config.DATAUPDATE = dateServer;
            }

            config.VALOR = valor;

            // Validation runs after VALOR is set and before the repository call, so the entity is
            // checked with its final value before Add or Modify sees it.
            config.GetValidationResponse().ThrowWhenFalse();

            if (novo)
            {
                Options.Unit.ConfigEstacao.Add(config);
            }
            else
            {
                Options.Unit.ConfigEstacao.Modify(config);
            }
        }

        /// <summary>
        /// Método que salva o parametro
        /// </summary>
        public IExecutionResponse Salvar(ConfiguracaoEstacaoModels.ParametroEstacao param, string valor)
        {
            try
            {
                SalvarInternal(param, valor);
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                // Errors are logged with the save action and returned as a failed response instead
                // of being thrown to the caller.
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Método que salva o parametro
        /// </summary>
        public IExecutionResponse Salvar(short codEstacao, string grupo, string parametro, string valor)
        {
            try
            {
                // Builds the same key object the first overload receives, so both overloads share
                // SalvarInternal.
                var param = new ConfiguracaoEstacaoModels.ParametroEstacao
                {
                    CodigoEstacao = codEstacao,
                    Grupo = grupo,
                    Parametro = parametro
                };

                SalvarInternal(param, valor);
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Método que salva os parametros
        /// </summary>
        public IExecutionResponse Salvar(short codEstacao, string grupo, List<KeyValuePair<string, string>> valores)
        {
            try
            {
                // One key object is reused for the whole list and only Parametro changes per
                // entry, so every entry shares the station and group given here.
                var param = new ConfiguracaoEstacaoModels.ParametroEstacao
                {
                    CodigoEstacao = codEstacao,
                    Grupo = grupo,
                };

                // Entries are saved in list order, and an empty list saves nothing yet still
                // reports success. A null list makes foreach throw, which ends as an error
                // response. If one entry fails, the loop stops there, but the entries before it
                // have already gone through Add or Modify.
                foreach (var config in valores)
                {
                    param.Parametro = config.Key;
                    SalvarInternal(param, config.Value);
                }

                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        #endregion

        #region Métodos de retorno da Config da Estação

        /// <summary>
        /// Returns VALOR of the matching row, or null when no row exists for the triple. A missing
        /// row is therefore not an error at this level.
        /// </summary>
        private string? RetornarConfiguracaoInternal(ConfiguracaoEstacaoModels.ParametroEstacao param)
        {
            string? configuracao = null;

            try
            {
                var reg = Options.Unit.ConfigEstacao.Selecionar(param.CodigoEstacao, param.Grupo, param.Parametro);
                if (reg != null)
                {
                    configuracao = reg.VALOR;
                }
            }
            catch (DataException ex)
            {
                // The triple is logged before the exception so the failing lookup can be
                // identified. The bare throw then rethrows it with its original stack trace,
                // letting the public caller decide the response.
                Logger?.WriteInfo($"{param.CodigoEstacao} - {param.Grupo} - {param.Parametro}");
                Logger?.WriteException(ex);
                throw;
            }
            catch (Exception ex)
            {
                Logger?.WriteInfo($"{param.CodigoEstacao} - {param.Grupo} - {param.Parametro}");
                Logger?.WriteException(ex);
                throw;
            }

            return configuracao;
        }

        /// <summary>
        /// Método que retorna o parametro
        /// </summary>
        public SingleResponse<string?> Selecionar(ConfiguracaoEstacaoModels.ParametroEstacao param)
        {
            try
            {
                return new SingleResponse<string?>(RetornarConfiguracaoInternal(param));
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                // Data-layer errors are mapped by DbErrorHandler into a response. Other exceptions
                // become a failed response without another log entry, since
                // RetornarConfiguracaoInternal has already logged them.
                return DbErrorHandler.HandleException(ex).ToSingleResponse<string?>();
            }
            catch (Exception ex)
            {
                return new SingleResponse<string?>(ex);
            }

        }

        public SingleResponse<string?> Selecionar(short codEstacao, string grupo, string parametro)
        {
            try
            {
                var param = new ConfiguracaoEstacaoModels.ParametroEstacao
                {
                    CodigoEstacao = codEstacao,
                    Grupo = grupo,
                    Parametro = parametro
                };

                return new SingleResponse<string?>(RetornarConfiguracaoInternal(param));
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                return DbErrorHandler.HandleException(ex).ToSingleResponse<string?>();
            }
            catch (Exception ex)
            {
                return new SingleResponse<string?>(ex);
            }
        }

        /// <summary>
        /// Deletes the row for the triple by its CODIGO. When no row exists nothing is removed and
        /// the same empty ExecutionResponse is returned, so repeating the call gives the same
        /// result as the first time.
        /// </summary>
        public IExecutionResponse Excluir(ConfiguracaoEstacaoModels.ParametroEstacao param)
        {
            try
            {
                var reg = Options.Unit.ConfigEstacao.Selecionar(param.CodigoEstacao, param.Grupo, param.Parametro);
                if (reg != null)
                {
                    Options.Unit.ConfigEstacao.Remove(reg.CODIGO);
                }

                return new ExecutionResponse();
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                return DbErrorHandler.HandleException(ex).ToSingleResponse<string?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<string?>(false, "Ocorreu um erro ao excluir o parâmetro");
            }
        }

        #endregion
    }
}
