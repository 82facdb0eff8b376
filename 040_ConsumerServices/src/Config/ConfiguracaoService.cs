/*
 * Reads and writes values in the CONFIGURACAO table, keyed by the parameter name carried in a
 * ParametrosEnum. Salvar overwrites a stored value. Retornar reads the raw string without change
 * tracking, and RetornarConfiguracao converts that string to the requested type. Failures are
 * logged through the optional Logger and returned inside the response objects rather than thrown.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;


namespace Consumer.Services.Config
{
    /// <summary>
    /// Database access goes through the inherited Db and Logger members. The constructors forward
    /// nothing, a connection string, or an existing context to the base class.
    /// </summary>
    public class ConfiguracaoService : ServiceContext
    {
        public ConfiguracaoService()
            : base() { }
        public ConfiguracaoService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public ConfiguracaoService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <summary>
        /// Salva V de CONFIGURACAO na tabela CONFIGURACAO
        /// </summary>
        /// <param name="config"></param>
        /// <param name="valor"></param>
        public IExecutionResponse Salvar(ParametrosEnum config, string valor)
        {
            try
            {
                // The tracked row found by parameter name has its VALOR replaced and is saved
                // immediately. Any exception becomes a failed response carrying that exception.
                Db.CONFIGURACAO.SingleOrDefault(c => c.PARAMETRO == config.Parametro.ToString()).VALOR = valor;
                Db.SaveChanges();
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ExecutionResponse(e, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Reads the raw string value of one parameter, returning a failed response instead of
        /// throwing.
        /// </summary>
        private SingleResponse<string> Retornar(ParametrosEnum config)
        {
            SingleResponse<string> retorno = null;
            try
            {
                // AsNoTracking keeps the read-only row out of the context's change tracking.
                // SingleOrDefault throws if two rows share the parameter name, and that exception
                // is caught below.
                CONFIGURACAO conf = Db.CONFIGURACAO.AsNoTracking().SingleOrDefault(c => c.PARAMETRO == config.Parametro);
                // A missing row is turned into an exception so that it goes through the same catch
                // and becomes a failed response with the ErroRetornar message.
                if (conf == null)
                    throw new RuleValidationException(string.Format(ConfiguracaoServiceRes.XNaoLocalizado, config.Parametro));

                retorno = new SingleResponse<string>()
                {
                    Model = conf.VALOR
                };
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                retorno = new SingleResponse<string>(e, ConfiguracaoServiceRes.ErroRetornar);
            }

            return retorno;
        }

        /// <summary>
        /// Representa o retorno de uma determinada configuração. Caso haja erro, registrará o log.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <returns></returns>
        public SingleResponse<T> RetornarConfiguracao<T>(ParametrosEnum config)
        {
            try
            {
                SingleResponse<string> configPadrao = Retornar(config);
                // A failed read is rethrown as a ResponseException so that it is logged as a
                // response and returned through the first catch.
                if (!configPadrao.Success)
                    throw new ResponseException($"Parametro: {config.ToString()} - {configPadrao}");

                // Convert.ChangeType parses the stored text; for example "10" with T as int gives
                // 10. Text that does not parse, such as "abc" for int, throws and ends in the
                // general catch. A null VALOR converts to null for reference types and throws for
                // value types.
                return new SingleResponse<T>()
                {
                    Model = (T)Convert.ChangeType(configPadrao.Model, typeof(T))
                };
            }
            catch (ResponseException re)
            {
                // The failed response carried by the exception is logged and wrapped in the typed
                // response.
                Logger?.WriteResponse(re.Response);
                return new SingleResponse<T>(re);
            }
            catch (Exception e)
            {
                // Conversion errors and any other unexpected exception are logged and returned
                // inside a failed response.
                Logger?.WriteException(e);
                return new SingleResponse<T>(e);

            }
        }

    }
}
