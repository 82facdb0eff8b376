/*
 * Reads and writes a fixed group of named parameters through ConfiguracaoService, together with
 * the coordinates from the first CONFIG row. ObterConfiguracoes reads each parameter as a typed
 * value and packs them into one SdSettingsResponse. SalvarConfiguracoes writes the same fields
 * back as text under the same parameter keys. Both methods use the Db context inherited from
 * ServiceContext. Each catches any exception and returns an unsuccessful response with the
 * innermost exception message instead of throwing.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Services.SmartDelivery.Models;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Mapas;
using CALVONO.Consumer.Data.Context;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.SmartDelivery
{
    /// <summary>
    /// One constructor builds the base from a connection string. The other shares a context that
    /// already exists.
    /// </summary>
    public class SdConfigurarService : ServiceContext
    {
        public SdConfigurarService(ILogger logger, string connectionString) : base(logger, connectionString) { }

        public SdConfigurarService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        public SingleResponse<SdSettingsResponse> ObterConfiguracoes()
        {
            var response = new SingleResponse<SdSettingsResponse>();
            try
            {
                // The helper gets no logger, and it reads through this service's own Db, so it
                // sees the same context.
                var configuracoes = new ConfiguracaoService(null, Db);

                bool ativo = configuracoes.RetornarConfiguracao<bool>(ParametrosEnum.SdAtivo).Model;
                int tempoLimiteEmMinutos = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdTempoLimiteEmMinutos).Model;
                int autoAgrupamentoAposSelecionar = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdAutoAgrupamentoAposSelecionar).Model;
                string pinSize = configuracoes.RetornarConfiguracao<string>(ParametrosEnum.SdPinSize).Model;
                int tempoAtualizacaoEmSegundos = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdTempoAtualizacaoEmSegundos).Model;
                string grupoSugerirPor = configuracoes.RetornarConfiguracao<string>(ParametrosEnum.SdGrupoSugerirPor).Model;
                int grupoDistanciaMaximaEmMetros = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdGrupoDistanciaMaximaEmMetros).Model;
                int grupoDistanciaUnificarEmMetros = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdGrupoDistanciaUnificarEmMetros).Model;
                int grupoQtdPedidosPadrao = configuracoes.RetornarConfiguracao<int>(ParametrosEnum.SdGrupoQtdPedidosPadrao).Model;
                // With no CONFIG row this is null. Reading LAT below then throws, and the catch
                // turns that into Success false.
                var restaurante = Db.CONFIG.FirstOrDefault();

                var model = new SdSettingsResponse
                {
                    Ativo = ativo,
                    TempoLimiteEmMinutos = tempoLimiteEmMinutos,
                    AutoAgrupamentoAposSelecionar = autoAgrupamentoAposSelecionar,
                    PontoCentral = new Location(restaurante.LAT ?? 0, restaurante.LON ?? 0),
                    TempoAtualizacaoEmSegundos = tempoAtualizacaoEmSegundos,
                    PinSize = pinSize,
                    GrupoSugerirPor = grupoSugerirPor,
                    GrupoDistanciaMaximaEmMetros = grupoDistanciaMaximaEmMetros,
                    GrupoDistanciaUnificarEmMetros = grupoDistanciaUnificarEmMetros,
                    GrupoQtdPedidosPadrao = grupoQtdPedidosPadrao
                };

                response.Model = model;
                response.Success = true;
            }
            catch (Exception exception)
            {
                response.Success = false;
                // Only the innermost message is kept, so the outer exception's text is not
                // returned.
                response.ErrorMessage = exception.GetInnerMostExceptionMessage();
            }

            return response;
        }

        public async Task<ExecutionResponse> SalvarConfiguracoes(SdSettingsResponse model, string usuario)
        {
            // Success starts false, so only a run that reaches the end of the try block reports
            // success.
            ExecutionResponse response = new ExecutionResponse(false);
            try
            {
                var configuracoes = new ConfiguracaoService(null, Db);

                // Every value is stored as text. For example, Ativo true is saved as "True" and
                // TempoLimiteEmMinutos 30 as "30".
                configuracoes.Salvar(ParametrosEnum.SdAtivo, model.Ativo.ToString());
                configuracoes.Salvar(ParametrosEnum.SdTempoLimiteEmMinutos, model.TempoLimiteEmMinutos.ToString());
                configuracoes.Salvar(ParametrosEnum.SdAutoAgrupamentoAposSelecionar, model.AutoAgrupamentoAposSelecionar.ToString());
                // A null PinSize or GrupoSugerirPor (a text box left empty) is saved as an empty
                // string.
                configuracoes.Salvar(ParametrosEnum.SdPinSize, model.PinSize ?? string.Empty);
                configuracoes.Salvar(ParametrosEnum.SdTempoAtualizacaoEmSegundos, model.TempoAtualizacaoEmSegundos.ToString());
                configuracoes.Salvar(ParametrosEnum.SdGrupoSugerirPor, model.GrupoSugerirPor ?? string.Empty);
                configuracoes.Salvar(ParametrosEnum.SdGrupoDistanciaMaximaEmMetros, model.GrupoDistanciaMaximaEmMetros.ToString());
                configuracoes.Salvar(ParametrosEnum.SdGrupoDistanciaUnificarEmMetros, model.GrupoDistanciaUnificarEmMetros.ToString());
                configuracoes.Salvar(ParametrosEnum.SdGrupoQtdPedidosPadrao, model.GrupoQtdPedidosPadrao.ToString());

                // The log entry records only the on/off state, tagged with usuario. If Logger is
                // null, nothing is logged.
                Logger?.WriteInfo(model.Ativo ? "Ativo" : "Inativo", usuario);

                response.Success = true;
            }
            catch (Exception exception)
            {
                response.Success = false;
                response.ErrorMessage = exception.GetInnerMostExceptionMessage();
            }

            // Nothing here is awaited. Task.FromResult wraps the response that is already built,
            // so the returned task is complete before it reaches the caller.
            return await Task.FromResult(response);
        }
    }
}
