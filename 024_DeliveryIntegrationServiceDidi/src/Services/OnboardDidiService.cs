/*
 * Sends one store's onboarding data to the provider and reports the outcome as an
 * IExecutionResponse instead of throwing. The data is wrapped in a one-item MerchantList, and a
 * gestor token is obtained through IAuthDidiService2.ObterTokenSemAppShopId. The list is sent
 * through IApiOnboardDidiService, and the JSON reply is read for an error object. A second method
 * returns a fixed map from onboarding error codes to their messages.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Service.Didi.Models.Onboard;
using DeliveryIntegration.Service.Didi.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class OnboardDidiService : DidiBaseService, IOnboardDidiService
    {
        private const short PROVIDERID = 9;

        private readonly IAuthDidiService2 _srvAuthDidi;
        private readonly IApiOnboardDidiService _srvOnboardDidi;

        public OnboardDidiService(ILogger logger,
            IAuthDidiService2 authDidiService,
            IApiOnboardDidiService srvOnboardDidi) : base(logger)
        {
            _srvAuthDidi = authDidiService;
            _srvOnboardDidi = srvOnboardDidi;
        }

        public async Task<IExecutionResponse> EnviarOnboardAsync(MerchantData data)
        {
            IExecutionResponse execution;

            try
            {
                // The send takes a list, so a single store goes out as a list of one.
                MerchantList list = new MerchantList();
                list.Merchants.Add(data);

                //Recuperando o token do gestor
                string tokenGestor = await _srvAuthDidi.ObterTokenSemAppShopId();

                // The token comes from the shop-independent path, so onboarding does not need a
                // stored shop id.
                var result = await _srvOnboardDidi.SendDataAsync(tokenGestor, list);

                // A missing result or an empty body counts as a failure, just like an error object
                // in the reply.
                if (result == null || string.IsNullOrEmpty(result.Content))
                {
                    throw new Exception("Não foi possível enviar a solicitação de onboard para o merchant.");
                }

                var response = ApiResponseHelper.DeserializeT<MerchantResponse>(result.Content);

                // An error object in the reply fails the call; its code and message reach only the
                // log, not the caller.
                if (response.Error != null)
                {
                    throw new Exception("Error " + response.Error.Code + ": " + response.Error.Message);
                }

                // Reached only when the body has been deserialized without an error object.
                execution = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Every failure, including token errors, is logged and returned as a failed
                // response with a fixed message, so callers never see the exception.
                _logger?.WriteException(ex);
                execution = new ExecutionResponse(false, "Ocorreu um erro ao enviar os dados do estabelecimento");
            }

            return execution;
        }
        //lista de codigo de erro referente ao onboard
        public Dictionary<int, string> ListaCodigosErro()
        {
            // A new dictionary is built on each call, so a caller may change it without affecting
            // later calls; codes not listed below have no entry.
            Dictionary<int, string> erroResultado = new Dictionary<int, string>()
            {
                // Parâmetros inválidos/ausentes
                { 90001, "appid is invalid" },
                { 90002, "appShopID is invalid" },
                { 90003, "shopName is invalid90004 shopAddr is invalid" },
                { 90005, "shopCity is invalid" },
                { 90006, "shop lat lang is invalid" },
                { 90007, "shop phone is invalid" },
                { 90008, "contactPerson is invalid" },
                { 90009, "contactPhone is invalid" },
                { 90010, "contactEmail is invalid" },
                { 90011, "corporation is invalid" },
                { 90012, "cnpj is invalid" },
                { 90013, "cpf is invalid" },
                { 90014, "self board is invalid" },
                
                // Problemas de duplicidade/validação interna
                { 90015, "shop already exist" },
                { 90016, "shop duplicate" },
                { 90017, "shop approve duplicate" },
                { 90018, "shop info validate error" },
                { 90019, "internal error，please check the param and try again" }, // Erro interno, com caractere especial
                
                // Problemas de Telefone e Categoria
                { 90031, "shop param error" },
                { 90032, "shop phone is invalid" },
                { 90033, "shop biz time is invalid" },
                { 90034, "shop main category is invalid" },
                { 90035, "shop produce time is invalid" },
                { 90036, "shop image is invalid" },
                { 90037, "shop phone number is invalid90038 shop phone count exceed" },
                { 90039, "shop phone calling code is invalid" },
                { 90040, "shop phone type is invalid" },
                { 90041, "shop phone duplicate" }
            };

            return erroResultado;
        }
    }
}
