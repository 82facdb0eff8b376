/*
 * Stores the DropBox token and the Google refresh token as configuration parameters, reading and
 * writing them through a ConfiguracaoService built over this service's own Db context. Each
 * provider follows the same chain. RetornarConfiguracao reads the value and decides whether it
 * counts as configured, and Verificar exposes that result as an ExecutionResponse. Atualizar
 * writes a value, and Desvincular writes an empty string through Atualizar so that later reads
 * report the provider as not configured. Database errors are caught and returned as unsuccessful
 * responses carrying the innermost exception message.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;

namespace Consumer.Services.Geral
{
    public class BackupSerivce : ServiceContext
    {
        /// <summary>
        /// A stored value that counts as not configured, the same as null or an empty string; a
        /// stored "-" makes both read methods report failure.
        /// </summary>
        private const string HIFEN = "-";

        public BackupSerivce(ILogger logger, string connectionString) : base(logger, connectionString)
        { }

        public BackupSerivce(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        #region DropBox

        /// <summary>
        /// Succeeds with the token in Model only when the stored TokenDropBox value is non-empty
        /// and not HIFEN; for example "" or "-" give an unsuccessful response with no Model. A read
        /// error also gives an unsuccessful response, with the innermost exception message appended
        /// after a space.
        /// </summary>
        public SingleResponse<string> RetornarConfiguracaoDropBox()
        {
            SingleResponse<string> response = null;

            string token = null;
            try
            {
                // Passes null as the logger and reuses this service's Db, so the read runs on the
                // same context as the rest of the service.
                var cfgService = new ConfiguracaoService(null, Db);
                token = cfgService.RetornarConfiguracao<string>(ParametrosEnum.TokenDropBox).Model;

                if (!string.IsNullOrEmpty(token) && token != HIFEN)
                {
                    response = new SingleResponse<string>(true, Resources.Services.BackupSerivceRes.DropBoxConfigurado)
                    {
                        Model = token
                    };
                }
                else
                {
                    response = new SingleResponse<string>(false, Resources.Services.BackupSerivceRes.DropBoxNaoConfigurado);
                }
            }
            catch (Exception ex)
            {
                response = new SingleResponse<string>(false, Consumer.Resources.Services.BackupSerivceRes.ErroAoVerificarConfiguracaoDropBox + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public ExecutionResponse VerificarDropBoxConfigurado()
        {
            // Applies the same checks as RetornarConfiguracaoDropBox, including the empty and
            // HIFEN cases, but hands the caller an ExecutionResponse.
            return RetornarConfiguracaoDropBox().ToExecutionResponse();
        }

        /// <summary>
        /// Writes valor to TokenDropBox as given, with no check here; DesvincularDropBox relies on
        /// this by passing an empty string.
        /// </summary>
        public ExecutionResponse AtualizarDropBox(string valor)
        {
            ExecutionResponse response = null;
            try
            {
                var cfgService = new ConfiguracaoService(null, Db);
                cfgService.Salvar(ParametrosEnum.TokenDropBox, valor);
                response = new ExecutionResponse(true, Resources.Services.BackupSerivceRes.ValorAtualizado);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, Resources.Services.BackupSerivceRes.ErroAoDesvincularContaDoDropBox + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public ExecutionResponse DesvincularDropBox()
        {
            ExecutionResponse response = null;
            // Saving an empty string is what unlinks the account: RetornarConfiguracaoDropBox then
            // treats the value as not configured.
            response = AtualizarDropBox("");

            // Only a successful save gets the unlink message; on failure the error response from
            // AtualizarDropBox is returned unchanged.
            if (response.Success)
            {
                response.Message = Resources.Services.BackupSerivceRes.ContaDropboxDesvinculada;
            }
            return response;
        }

        #endregion DropBox

        #region Google

        /// <summary>
        /// Applies the same rules as the DropBox read to GmailRefreshToken: the refresh token is
        /// returned in Model only when it is non-empty and not HIFEN.
        /// </summary>
        public SingleResponse<string> RetornarConfiguracaoGoogle()
        {
            SingleResponse<string> response = null;

            string refreshToken = null;
            try
            {
                var cfgService = new ConfiguracaoService(null, Db);
                refreshToken = cfgService.RetornarConfiguracao<string>(ParametrosEnum.GmailRefreshToken).Model;

                if (!string.IsNullOrEmpty(refreshToken) && refreshToken != HIFEN)
                {
                    response = new SingleResponse<string>(true, Resources.Services.BackupSerivceRes.GoogleConfigurado)
                    {
                        Model = refreshToken
                    };
                }
                else
                {
                    response = new SingleResponse<string>(false, Resources.Services.BackupSerivceRes.GoogleNaoConfigurado);
                }
            }
            catch (Exception ex)
            {
                response = new SingleResponse<string>(false, Consumer.Resources.Services.BackupSerivceRes.ErroAoVerificarConfiguracaoGoogle + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public ExecutionResponse VerificarGoogleConfigurado()
        {
            return RetornarConfiguracaoGoogle().ToExecutionResponse();
        }

        /// <summary>
        /// Writes valor to GmailRefreshToken as given; an empty string here is how
        /// DesvincularGoogle unlinks the account.
        /// </summary>
        public ExecutionResponse AtualizarGoogle(string valor)
        {
            ExecutionResponse response = null;
            try
            {
                var cfgService = new ConfiguracaoService(null, Db);
                cfgService.Salvar(ParametrosEnum.GmailRefreshToken, valor);
                response = new ExecutionResponse(true, Resources.Services.BackupSerivceRes.ValorAtualizado);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, Resources.Services.BackupSerivceRes.ErroAoDesvincularContaGoogle + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public ExecutionResponse DesvincularGoogle()
        {
            ExecutionResponse response = null;
            // An empty string unlinks Google the same way DesvincularDropBox unlinks DropBox; the
            // message is replaced only when the save succeeds.
            response = AtualizarGoogle("");

            if (response.Success)
            {
                response.Message = Resources.Services.BackupSerivceRes.ContaGoogleDesvinculada;
            }
            return response;
        }

        #endregion Google
    }
}
