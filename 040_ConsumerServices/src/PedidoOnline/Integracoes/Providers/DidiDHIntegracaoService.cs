/*
 * Connects one delivery provider through the delivery-hub block. It loads the provider's config
 * from BlocoDH.DeliveryHubData keyed by OrderOriginProvider.Didi. It reports the provider ready
 * only when an auth token is present and the version is premium with a subscription. Queue polling
 * and store link, status and online-toggle calls are passed to BlocoDH.DeliveryHub. Exceptions
 * become failed responses plus log entries. BlocoDH and Settings are dereferenced without null
 * checks, so they must be assigned before Inicializar, InicializarServico or the other calls run.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Didi;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using Consumer.Resources.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Consumer.Common.Versoes;
using static DeliveryIntegration.Domain.Models.Didi.DidiConfig;
using System.Security.Cryptography.X509Certificates;

#pragma warning disable 612, 618
namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    public class DidiDHIntegracaoService : ServiceContext, IIntegracaoService<EventoModel>
    {
        /// <summary>
        /// Filled by CarregarConfiguracaoInternal; it stays null when no stored config or provider
        /// section exists.
        /// </summary>
        DidiConfig apiConfig = null;
        /// <summary>
        /// Static, so the value set by any instance's InicializarServico is seen by every instance
        /// through Ready.
        /// </summary>
        private static bool ready = false;
        public PedidoOnlineSettings Settings { get; set; }
        public BlocoDH BlocoDH { get; set; }
        public bool Ready => ready;
        public string ProviderName => "99Food";
        public AppSettingsModel DeliveryHubConfigModel { get; private set; }
        public DidiDHIntegracaoService()
        { }
        public override void Inicializar()
        {
            base.Inicializar();
            this.CarregarConfiguracaoInternal();
        }

        /// <summary>
        /// Re-reads the stored config on every call. It returns true only when AuthToken is
        /// non-empty; a missing model or config yields false rather than an exception.
        /// </summary>
        private bool CarregarConfiguracaoInternal()
        {
            var retorno = false;
            this.DeliveryHubConfigModel = this.BlocoDH.DeliveryHubData.Ler((int)OrderOriginProvider.Didi);
            this.apiConfig = this.DeliveryHubConfigModel?.DidiConfig;

            if (!String.IsNullOrEmpty(this.apiConfig?.AuthToken))
                retorno = true;

            return retorno;
        }
        public async Task<SingleResponse<bool>> VerificarConfiguracaoAsync()
        {
            SingleResponse<bool> retorno;
            try
            {
                retorno = new SingleResponse<bool>(this.CarregarConfiguracaoInternal());
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                retorno = new SingleResponse<bool>(ex);
            }
            // The work is synchronous; it is only wrapped in a completed task to fit the async
            // interface.
            return await Task.FromResult(retorno);
        }

        public SingleResponse<bool> InicializarServico()
        {
            SingleResponse<bool> retorno;

            try
            {
                // Premium requires both a Premium version type and a non-null Assinatura.
                var premium = this.Settings.VersaoConsumer.TipoVersao == TipoVersaoEnum.Premium && this.Settings.Assinatura != null;

                var executionResponse = this.CarregarConfiguracaoInternal();
                // Configured but not premium yields false with an explanatory message. Otherwise
                // the result equals whether a token is configured, so an unconfigured provider
                // yields false with no message.
                if (executionResponse && !premium)
                {
                    retorno = new SingleResponse<bool>(false, "Somente assinatura premium pode ter 99Food configurado.");
                }
                else
                {
                    retorno = new SingleResponse<bool>(executionResponse);
                }
                // Ready therefore reflects the most recent successful attempt; on exception this
                // line is skipped and the previous value remains.
                ready = retorno.Model;
            }
            catch (Exception ex)
            {
                this.Settings.SalvarAppendLogErro?.Invoke("99Food.txt", "PedidoOnlineService.VerificaInicializar99Food", ex.RetornaExcecaoDetalhadaComInner());

                retorno = new SingleResponse<bool>(new Exception("Não foi possível inicializar o 99Food, reinicie o Consumer."));
            }

            return retorno;
        }
        public async Task<ListResponse<EventoModel>> ChecarEProcessarFilaPedidosAsync()
        {
            List<EventoModel> pedidosAdicionados = new List<EventoModel>();
            try
            {
                var qtdEventos = 0;
                var qtdIntegrados = 0;
                var sucesso = true;
                var pedidos = await this.BlocoDH.DeliveryHub.ReceberEventos((int)OrderOriginProvider.Didi);
                if (pedidos != null)
                {
                    // Both counts are the total number of received events, processed or not.
                    qtdEventos = pedidos.Count();
                    qtdIntegrados = pedidos.Count();
                    // Only events of type Place or ConfirmedFromClient are returned to the caller.
                    // Other events are counted in the message but not returned.
                    pedidosAdicionados = pedidos.Where(p => p.Type == StatusOrderIntegration.Place || p.Type == StatusOrderIntegration.ConfirmedFromClient).ToList();
                    // Any event not marked Processed makes the response unsuccessful and logs its
                    // external id and message. The filtered list is still returned alongside the
                    // failure.
                    foreach (var p in pedidos.Where(p => !p.Processed).ToList())
                    {
                        sucesso = false;
                        this.Settings.SalvarAppendLogComLimite?.Invoke("99Food.txt", "ERRO", "ExternalId: " + p.ExternalOrderId + " - Message: " + p.Message, 40000);
                    }

                }
                var retorno = string.Format(PedidoOnlineRes.EventosPedidosAdicionadosIntegrados, qtdEventos, pedidosAdicionados.Count, qtdIntegrados);
                return new ListResponse<EventoModel>(sucesso, retorno, pedidosAdicionados);
            }
            catch (Exception ex)
            {
                this.Settings.SalvarAppendLogComLimite?.Invoke("99Food.txt", "PedidoOnlineService.ChecarEProcessarFilaPedidos99Food", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(), 40000);
                return new ListResponse<EventoModel>(ex);
            }
        }
        public async Task<IExecutionResponse> VincularLojaAsync()
        {
            try
            {
                return await this.BlocoDH.DeliveryHub.VincularLojaAsync(OrderOriginProvider.Didi);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                this.Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.BindLojaAsync", ex.Message?.RemoverQuebraLinha(), 40000);
                return new ExecutionResponse(ex);
            }
        }
        public async Task<SingleResponse<LojaStatusModel>> ObterStatusLojaAsync()
        {
            try
            {
                var status = await this.BlocoDH.DeliveryHub.ObterStatusLojaAsync(OrderOriginProvider.Didi);
                status.ThrowWhenFalse();
                // Only the first store status in the model is returned; a null model yields a null
                // status inside a response.
                return new SingleResponse<LojaStatusModel>(status.Model?.FirstOrDefault());
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                this.Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ObterStatusLojaAsync", ex.Message?.RemoverQuebraLinha(), 40000);
                // A provider error about a too-short auth_token is replaced by a user-facing
                // invalid-token message. All other messages pass through unchanged.
                if (ex.Message.Contains("Parameter error：auth_token Less than the minimum length", StringComparison.OrdinalIgnoreCase))
                {
                    ex = new Exception($"Token inválido: Não conseguimos validar sua integração com a 99Food.{Environment.NewLine}Verifique suas credenciais e confirme se sua loja ja foi vinculada ao Consumer na plataforma da 99Food.");
                }
                return new SingleResponse<LojaStatusModel>(ex);
            }
        }
        public async Task<IExecutionResponse> AlterarStatusLojaAsync(bool online)
        {
            try
            {
                return await this.BlocoDH.DeliveryHub.AlterarStatusLojaAsync(OrderOriginProvider.Didi, online);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                this.Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.BindLojaAsync", ex.Message?.RemoverQuebraLinha(), 40000);
                return new ExecutionResponse(ex);
            }
        }
    }
}
#pragma warning restore 612, 618
