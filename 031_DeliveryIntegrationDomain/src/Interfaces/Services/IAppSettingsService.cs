/*
 * Contract for reading, configuring, saving and deleting integration settings, mostly keyed by a
 * short provider id, with an optional sub-provider id on Configurar, Ler and Excluir. Several
 * results come wrapped in SingleResponse, ListResponse or IExecutionResponse. Ler and
 * ObterPrimeiraIntegracaoDeliveryCustom return values directly, and Excluir and the two
 * disconnection methods return nothing.
 */
using System;
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IAppSettingsService
    {
        Int16? ObterPrimeiraIntegracaoDeliveryCustom();
        SingleResponse<ProviderInfo> SelecionarProvider(short providerId);
        IExecutionResponse Configurar(short providerId, Int16? subProviderId = null);
        AppSettingsModel Ler(short providerId, Int16? subProviderId = null);
        SingleResponse<Int16?> SalvarProvider(ProviderUpdateParam param);
        IExecutionResponse SalvarConfig(short providerId, AppSettingsModel model);
        void Excluir(short providerId, Int16? subProviderId = null);
        ListResponse<OpenDeliveryOriginProvider> ListarProvidersLogisticaAtivos(short providerId);
        void RegistrarDesconexao(short providerId, string motivo);
        void LimparDesconexao(short providerId, string origem);
    }
}
