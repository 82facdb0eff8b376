/*
 * Compares the local clock with two references, the database server's time and an online time
 * service, and reports failure when they differ by more than a tolerance in minutes. For the
 * online check, the UF of the first CONFIG row gives a UTC offset string through
 * FusoHorarioHelper. RetornarTimeZone maps that offset to a time zone name, and TimeZoneHelper
 * then queries the time for that zone. Both checks build their failure text with FormatarMensagem.
 * srvDb and srvTz exist only after Inicializar runs.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.TerceirosOnline;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.Geral
{
    public class TempoSerivce : ServiceContext
    {
        #region Services

        private DbService srvDb;
        private TimeZoneHelper srvTz;
        #endregion Services

        public TempoSerivce(ILogger logger, string connectionString) : base(logger, connectionString)
        { }

        public TempoSerivce(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
            srvTz = new TimeZoneHelper();
        }

        /// <summary>
        /// legendaRemoto is passed twice, filling both places in MsgDivergencia that name the
        /// remote source; both times are formatted with ToStringBR.
        /// </summary>
        private string FormatarMensagem(int minutosTolerancia, DateTime horarioLocal, string legendaRemoto, DateTime horarioRemoto)
        {
            return string.Format(Resources.Services.TempoSerivceRes.MsgDivergencia, legendaRemoto, minutosTolerancia, horarioLocal.ToStringBR(), legendaRemoto, horarioRemoto.ToStringBR());
        }

        /// <summary>
        /// Maps the offsets -02:00 to -05:00 to zone names; for example, "-03:00" gives
        /// "America/Sao_Paulo". Any other string, including null, leaves Model null, and the
        /// response is built the same way in every case.
        /// </summary>
        public SingleResponse<string> RetornarTimeZone(string utc)
        {
            string timezone = null;
            switch (utc)
            {
                case "-02:00":
                    timezone = "America/Noronha";
                    break;

                case "-03:00":
                    timezone = "America/Sao_Paulo";
                    break;

                case "-04:00":
                    timezone = "America/Manaus";
                    break;

                case "-05:00":
                    timezone = "America/Rio_Branco";
                    break;
            }
            var result = new SingleResponse<string>()
            {
                Model = timezone
            };
            return result;
        }

        /// <summary>
        /// Reads the first CONFIG row for its UF; with no row this throws, and the caller's general
        /// catch turns that into an error response.
        /// </summary>
        private async Task<SingleResponse<DateTime?>> ObterHorarioOnlineAsync()
        {
            var config = Db.CONFIG.FirstOrDefault();
            var hfHelper = new FusoHorarioHelper();
            string fusoStr = hfHelper.ObterFuso(DateTime.Now, config.UF);
            SingleResponse<string> zoneResponse = RetornarTimeZone(fusoStr);
            if (!zoneResponse.Success)
            {
                return zoneResponse.ToSingleResponse<DateTime?>();
            }
            TimeZoneParam param = srvTz.CriarParametro();
            param.Zone = zoneResponse.Model;
            return await srvTz.ConsultarDataHoraAsync(param);
        }

        /// <summary>
        /// Passes when the absolute gap is at most minutosTolerancia. Example with 5: local 10:00
        /// against server 10:04:30 is a 4.5-minute gap and passes, while server 09:54 is a 6-minute
        /// gap and fails with the divergence message. horarioApi holds DateTime.Now.
        /// </summary>
        public ExecutionResponse VerificarDiferencaHorarioLocalServidor(int minutosTolerancia = 5)
        {
            ExecutionResponse response = null;

            try
            {
                var horarioApi = DateTime.Now;
                var horarioServidor = srvDb.ObterDataHoraServidor();
                if (Math.Abs((horarioServidor - horarioApi).TotalMinutes) <= minutosTolerancia)
                {
                    response = new ExecutionResponse();
                }
                else
                {
                    var mensagem = FormatarMensagem(minutosTolerancia, horarioApi, "servidor", horarioServidor);
                    response = new ExecutionResponse(false, mensagem);
                }
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, Resources.Services.TempoSerivceRes.ErroAoVerificarDiferencaHorario + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        /// <summary>
        /// Applies the same tolerance rule as VerificarDiferencaHorarioLocalServidor, but against
        /// the online time.
        /// </summary>
        public async Task<ExecutionResponse> VerificarDiferencaHorarioLocalOnlineAsync(int minutosTolerancia = 5)
        {
            ExecutionResponse response = null;
            try
            {
                var horarioResponse = await ObterHorarioOnlineAsync();
                if (!horarioResponse.Success)
                {
                    // A failed time lookup is thrown as ResponseException so that the catch below
                    // returns its message as is, rather than the generic error text.
                    throw new ResponseException(horarioResponse);
                }
                var horarioApi = DateTime.Now;
                // Model.Value throws if a successful response carries no time; the general catch
                // then reports that as an error.
                var horarioRemoto = horarioResponse.Model.Value;
                if (Math.Abs((horarioRemoto - horarioApi).TotalMinutes) <= minutosTolerancia)
                {
                    response = new ExecutionResponse();
                }
                else
                {
                    var mensagem = FormatarMensagem(minutosTolerancia, horarioApi, "online", horarioRemoto);
                    response = new ExecutionResponse(false, mensagem);
                }
            }
            catch (ResponseException ex)
            {
                response = new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, Resources.Services.TempoSerivceRes.ErroAoVerificarDiferencaHorario + " " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }
    }
}
