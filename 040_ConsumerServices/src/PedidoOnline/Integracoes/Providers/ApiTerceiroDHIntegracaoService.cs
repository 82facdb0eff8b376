/*
 * Runs the delivery hub integration for one custom API provider: it loads the provider's stored
 * settings, decides whether the integration may run and polls the hub for order events. Settings,
 * BlocoDH and CustomApiProvider are assigned after construction and must be set before use; most
 * methods return early or fail when CustomApiProvider is null. Inicializar and
 * VerificarConfiguracaoAsync only load the configuration. InicializarServico also applies the
 * subscription rule and sets the readiness flag that Ready reports.
 * ChecarEProcessarFilaPedidosAsync returns the integrated-order events and logs every unprocessed
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Consumer.Resources.Services;
using Consumer.Common;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using Consumer.Common.Versoes;
using Newtonsoft.Json;
using CALVONO.Common.Extensions;

namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    public class ApiTerceiroDHIntegracaoService : ServiceContext, IIntegracaoService<EventoModel>
    {
        /// <summary>
        /// Static, so the readiness set by InicializarServico is shared by every instance of this
        /// class, not only by the provider that set it.
        /// </summary>
        private static bool _ready;

        /// <summary>
        /// Replaced on each configuration load; it is null until the first load and can be null
        /// after a load whose stored settings carry no config.
        /// </summary>
        private DeliveryCustomApiConfig _apiConfig;

        public PedidoOnlineSettings Settings { get; set; }

        public BlocoDH BlocoDH { get; set; }

        public CustomApiProvider CustomApiProvider { get; set; }

        public bool Ready => _ready;

        public string ProviderName => CustomApiProvider?.Name ?? "ND";

        public ApiTerceiroDHIntegracaoService()
        {
        }

        public override void Inicializar()
        {
            base.Inicializar();
            if (CustomApiProvider == null)
                return;

            CarregarConfiguracaoInternal();
        }

        /// <summary>
        /// Reads the provider's stored settings through BlocoDH and returns true only when an
        /// access token is present; an empty token or a null config gives false. Exceptions from
        /// the read reach the caller.
        /// </summary>
        private bool CarregarConfiguracaoInternal()
        {
            bool result = false;
            if (CustomApiProvider == null)
                return result;

            var appSettings = BlocoDH.DeliveryHubData.Ler(CustomApiProvider.Id);
            _apiConfig = appSettings.DeliveryCustomApiConfig;

            if (!string.IsNullOrEmpty(_apiConfig?.AccessToken))
            {
                result = true;
            }

            return result;
        }

        public async Task<SingleResponse<bool>> VerificarConfiguracaoAsync()
        {
            SingleResponse<bool> result;
            try
            {
                var r = CarregarConfiguracaoInternal();
                result = new SingleResponse<bool>(r);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                result = new SingleResponse<bool>(e);
            }

            // The load runs synchronously and the result is only wrapped in a completed task;
            // exceptions come back as an error response rather than being thrown.
            return await Task.FromResult(result);
        }

        public SingleResponse<bool> InicializarServico()
        {
            if (CustomApiProvider == null)
            {
                return new SingleResponse<bool>(false, "Dados do provedor não informado.");
            }

            try
            {
                // Premium requires both the Premium version type and a non-null Assinatura.
                var temAssinaturaPremium = Settings.VersaoConsumer.TipoVersao == TipoVersaoEnum.Premium && Settings.Assinatura != null;
                var resultadoConfig = CarregarConfiguracaoInternal();
                SingleResponse<bool> result;
                // Token present and premium gives true; token present without premium gives false
                // with the subscription message; no token gives false whatever the plan.
                if (resultadoConfig && !temAssinaturaPremium)
                {
                    result = new SingleResponse<bool>(false, "Somente assinatura premium pode ter iFood configurado. Utilize o Gestor de Pedidos do iFood e entre em contato com o nosso suporte.");
                }
                else
                {
                    result = new SingleResponse<bool>(resultadoConfig);
                }

                // Ready follows the model of the returned result, so a refused subscription also
                // clears it.
                _ready = result.Model;
                return result;

            }
            catch (Exception e)
            {
                // On an exception _ready keeps its previous value, the details go to
                // DeliveryCustom.txt, and the caller gets a generic restart message.
                Settings.SalvarAppendLogErro?.Invoke("DeliveryCustom.txt", "PedidoOnlineService.VerificaInicializarDeliveryCustom", e.RetornaExcecaoDetalhadaComInner());
                return new SingleResponse<bool>(new Exception("Não foi possível inicializar o DeliveryCustom, reinicie o Consumer."));
            }
        }

        public async Task<ListResponse<EventoModel>> ChecarEProcessarFilaPedidosAsync()
        {
            var pedidosAdicionados = new List<EventoModel>();
            try
            {
                int qtdEventos = 0;
                int qtdIntegrados = 0;
                var sucesso = true;

                if (CustomApiProvider == null)
                    return new ListResponse<EventoModel>(false, "Provider não definido!");

                var eventosRecebidos = await BlocoDH.DeliveryHub.ReceberEventos(CustomApiProvider.Id);

                if (eventosRecebidos != null)
                {
                    qtdEventos = eventosRecebidos.Count();
                    qtdIntegrados = eventosRecebidos.Count();
                    // Only IntegratedOrder events are returned to the caller, while the counts in
                    // the message are taken from the full event list.
                    pedidosAdicionados = eventosRecebidos.Where(p => p.Type == StatusOrderIntegration.IntegratedOrder).ToList();
                    // Each unprocessed event marks the whole call as unsuccessful and is appended
                    // to DeliveryCustom.txt with its external id and message, with 40000 passed as
                    // the limit argument.
                    foreach (var eventoRecebido in eventosRecebidos.Where(p => !p.Processed).ToList())
                    {
                        sucesso = false;
                        Settings.SalvarAppendLogComLimite?.Invoke("DeliveryCustom.txt", "ERRO", $"ExternalId: {eventoRecebido.ExternalOrderId} - Message: {eventoRecebido.Message}", 40000);
                    }
                }

                // Example: 3 events, 2 of them integrated orders and 1 unprocessed, give the
                // counts 3, 2 and 3 and a false result carrying both orders. With a null event
                // list every count is 0, sucesso stays true and an empty list is returned.
                var mensagem = string.Format(PedidoOnlineRes.EventosPedidosAdicionadosIntegrados, qtdEventos, pedidosAdicionados.Count, qtdIntegrados);

                return new ListResponse<EventoModel>(sucesso, mensagem, pedidosAdicionados);

            }
            catch (Exception e)
            {
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryCustom.txt", "PedidoOnlineService.ChecarEProcessarFilaPedidosDeliveryCustom", e.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
                return new ListResponse<EventoModel>(e);
            }
        }
    }
}
