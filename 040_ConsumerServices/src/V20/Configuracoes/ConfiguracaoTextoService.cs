/*
 * Stores, reads and deletes text configuration values keyed by one parameter string. The key is
 * always the ToString() text of a ConfiguracoesTexto value, and Salvar, RetornarConfiguracao and
 * Excluir each derive it the same way, so all three address the same row. SalvarInternal performs
 * the upsert, filling DATAINSERT on a new CONFIGURACAOTEXTO row or DATAUPDATE on an existing one
 * from the database server time. RetornarConfiguracaoInternal logs the key on failure and rethrows
 * for the public method to convert. Failures reach callers as response objects.
 */
using System;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions;
using System.Data;
using ConfiguracaoTextoModels = Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels;

namespace Consumer.Services.V20.Configuracoes
{
    public class ConfiguracaoTextoService : ServiceUnit, IConfiguracaoTextoService
    {
        #region Métodos de Salvar Config

        /// <summary>
        /// Inserts or updates the row for parametro and replaces its VALOR. Exceptions propagate to
        /// Salvar, which turns them into a failed response.
        /// </summary>
        private void SalvarInternal(string parametro, string valor)
        {
            bool novo = false;
            var config = Options.Unit.ConfiguracaoTexto.SelecionarParametro(parametro);
            if (config == null)
            {
                novo = true;
                // Server time is fetched inside each branch, so each save makes exactly one time
                // query.
                config = new CALVONO.Consumer.Data.Entities.CONFIGURACAOTEXTO() { PARAMETRO = parametro, DATAINSERT = Options.Unit.Db.ObterDataHoraServidor() };
            }
            else
            {
                config.DATAUPDATE = Options.Unit.Db.ObterDataHoraServidor();
            }

            config.VALOR = valor;

            // Validation happens after VALOR is set and before Add or Modify, so the entity is
            // checked with its final value.
            config.GetValidationResponse().ThrowWhenFalse();

            if (novo)
            {
                Options.Unit.ConfiguracaoTexto.Add(config);
            }
            else
            {
                Options.Unit.ConfiguracaoTexto.Modify(config);
            }
        }

        /// <summary>
        /// Método que salva o parametro
        /// </summary>
        public IExecutionResponse Salvar(ConfiguracaoTextoModels.ConfiguracoesTexto config, string valor)
        {
            try
            {
                // The ToString() text becomes the stored PARAMETRO. If what ToString() returns for
                // a value changes, rows saved under the old text are no longer reached through
                // that value.
                var parametro = config.ToString();
                SalvarInternal(parametro, valor);
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }
        #endregion

        #region Métodos de retorno da Config

        private string? RetornarConfiguracaoInternal(string? parametro)
        {
            string? configuracao = null;

            try
            {
                // A missing row leaves configuracao as null instead of raising an error.
                var reg = Options.Unit.ConfiguracaoTexto.SelecionarParametro(parametro);
                if (reg != null)
                {
                    configuracao = reg.VALOR;
                }
            }
            catch (DataException ex)
            {
                // The key is logged ahead of the exception so the failing lookup can be traced,
                // and the bare throw keeps the original stack trace.
                Logger?.WriteInfo(parametro);
                Logger?.WriteException(ex);
                throw;
            }
            catch (Exception ex)
            {
                Logger?.WriteInfo(parametro);
                Logger?.WriteException(ex);
                throw;
            }


            return configuracao;
        }

        /// <summary>
        /// Método que retorna o parametro
        /// </summary>
        public SingleResponse<string?> RetornarConfiguracao(ConfiguracaoTextoModels.ConfiguracoesTexto config)
        {
            try
            {
                var parametro = config.ToString();
                return new SingleResponse<string?>(RetornarConfiguracaoInternal(parametro));
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                // Data errors are mapped by DbErrorHandler, and other exceptions become a failed
                // response built from the exception.
                return DbErrorHandler.HandleException(ex).ToSingleResponse<string?>();
            }
            catch (Exception ex)
            {
                return new SingleResponse<string?>(ex);
            }

        }

        public IExecutionResponse Excluir(ConfiguracaoTextoModels.ConfiguracoesTexto config)
        {
            // The key is computed before the try block, so an exception thrown by ToString() is
            // not converted into a response and reaches the caller.
            var parametro = config.ToString();

            try
            {
                // A missing row is not treated as an error: nothing is removed and an empty
                // ExecutionResponse is returned.
                var reg = Options.Unit.ConfiguracaoTexto.SelecionarParametro(parametro);
                if (reg != null)
                {
                    Options.Unit.ConfiguracaoTexto.Remove(reg.CODIGO);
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
