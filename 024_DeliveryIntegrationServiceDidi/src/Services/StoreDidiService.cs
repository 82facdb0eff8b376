/*
 * Drives the store lifecycle against the delivery API: binding the shop, unbinding it, reading its
 * details and switching it online or offline. Each method reads the saved configuration through
 * the auth service and gets a token. It then calls an API client, checks the HTTP result and the
 * errno envelope, and writes changes back with SalvarConfiguracao. Every method catches exceptions
 * and returns them inside an ExecutionResponse or ListResponse, so callers inspect the response
 * instead of catching. SetStoreStatusAsync also clears saved authentication when the error is an
 * auth-token failure.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Didi.Models;
using DeliveryIntegration.Service.Didi.Models.Stores;
using DeliveryIntegration.Service.Didi.Models.Stores.Requests;
using DeliveryIntegration.Service.Didi.Models.Stores.Responses;
using DeliveryIntegration.Service.Didi.Utils;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    /// <summary>
    /// _logger comes from DidiBaseService and is always called with ?., so a null logger only
    /// silences logging.
    /// </summary>
    public class StoreDidiService : DidiBaseService, IStoreDidiService
    {
        /// <summary>
        /// Used only for binding, which authenticates with the consumer token instead of the one
        /// from ObterToken.
        /// </summary>
        private readonly IDidiApiConsumerService _didiConsumerService;
        /// <summary>
        /// Source of the configuration every method reads and saves, and of both kinds of token.
        /// </summary>
        private readonly IAuthDidiService2 _authDidiService;
        /// <summary>
        /// Sends the unbind, details and set-status requests; each returned result is checked with
        /// Validate before its content is read.
        /// </summary>
        private readonly IApiStoreDidiService _apiStoreDidiService;

        public StoreDidiService(ILogger logger,
            IDidiApiConsumerService didiConsumerService,
            IAuthDidiService2 authDidiService,
            IApiStoreDidiService apiStoreDidiService)
            : base(logger)
        {
            _didiConsumerService = didiConsumerService;
            _authDidiService = authDidiService;
            _apiStoreDidiService = apiStoreDidiService;
        }

        #region -- Responsible for sign-in --
        /// <summary>
        /// Binds the configured shop. It needs ShopId and AppShopId, gets a consumer token and
        /// sends both ids. It then stores the returned access token and expiry and clears any
        /// recorded disconnection. A non-empty Reason in the reply counts as failure and becomes
        /// the exception message.
        /// </summary>
        public async Task<IExecutionResponse> RequestStoreBindAsync()
        {
            try
            {
                var didiconfig = this._authDidiService.LerConfiguracao();
                // Both ids must be present before any network call; if either is missing, the
                // method ends here with the same configuration error.
                if (didiconfig.ShopId == null)
                    throw new Exception("Configuração da 99 Food inválido.");
                if (String.IsNullOrEmpty(didiconfig.AppShopId))
                    throw new Exception("Configuração da 99 Food inválido.");

                // Binding authenticates with ObterTokenConsumerAsync, while the other methods use
                // ObterToken.
                var secretKey = await _authDidiService.ObterTokenConsumerAsync();

                _logger?.WriteInfo("Iniciando a solicitação de vínculo na 99 Food.");
                var bindRequest = new Consumer.Models.Didi.DidiBindRequest()
                {
                    ShopID = didiconfig.ShopId.Value,
                    AppShopID = didiconfig.AppShopId
                };

                var bindResponse = await _didiConsumerService.BindStoreAsync(secretKey, bindRequest);
                if (bindResponse == null)
                    throw new Exception("Conteúdo de resposta inválido.");

                // The bind reply reports failure through Reason, so any non-empty Reason aborts
                // before the configuration changes.
                if (!string.IsNullOrEmpty(bindResponse.Reason))
                    throw new Exception(bindResponse.Reason);

                // Rereading after the awaited calls picks up anything saved meanwhile, instead of
                // overwriting it with the earlier copy.
                didiconfig = _authDidiService.LerConfiguracao();
                didiconfig.AuthToken = bindResponse.AccessToken;
                // Expiry changes only when the reply carries one; otherwise the previous
                // TokenExpiresIn stays next to the new token. The value is a Unix timestamp
                // converted by UnixTimeStampToDateTime.
                if (bindResponse.TokenExpirationTime.HasValue)
                    didiconfig.TokenExpiresIn = bindResponse.TokenExpirationTime.GetValueOrDefault().UnixTimeStampToDateTime();

                _authDidiService.SalvarConfiguracao(didiconfig);
                // Clears the recorded disconnection and passes a text naming the new bind as the
                // reason.
                _authDidiService.LimparDesconexao("novo vínculo da 99Food");
                _logger?.WriteInfo("Vínculo criado com sucesso.");

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Every failure, including the configuration checks, is logged and returned as a
                // failed ExecutionResponse rather than rethrown.
                _logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Unbinds with the store token. The HTTP result must validate, the envelope must report
        /// success and its data must be the JSON boolean true; only then is AppId cleared in the
        /// saved configuration.
        /// </summary>
        public async Task<IExecutionResponse> RequestStoreUnbindAsync()
        {
            try
            {
                var accessToken = await _authDidiService.ObterToken();

                _logger?.WriteInfo($"Desvincular a loja com o app do Consumer.");
                var sendResult = await _apiStoreDidiService.StoreUnbindAsync(accessToken);
                if (!sendResult.Validate())
                    throw new Exception("Não foi possível desvincular a loja.");

                // The cast below needs Data to be a JsonElement. A null or differently typed Data
                // throws there, and the catch turns that into a failed response.
                var apiResponse = sendResult.Content.DeserializeToObject<ApiResponse<object>>();
                apiResponse.ThrowWhenNotSuccess();

                // Data that is not a JSON boolean makes Deserialize throw. False raises the same
                // message as an invalid HTTP result.
                var result = JsonSerializer.Deserialize<bool>((JsonElement)apiResponse.Data);
                if (!result)
                    throw new Exception("Não foi possível desvincular a loja.");

                // Only AppId is cleared; ShopId, AppShopId and the tokens stay in the
                // configuration.
                var didiconfig = _authDidiService.LerConfiguracao();
                didiconfig.AppId = null;
                _authDidiService.SalvarConfiguracao(didiconfig);

                _logger?.WriteInfo("Status definido com sucesso.");

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }
        #endregion

        #region -- Check the data under the merchant. --
        /// <summary>
        /// Reads the store details and saves the shop id and open flag into the configuration. It
        /// returns a single LojaStatusModel with no validations, whose status is Ok when the store
        /// is open and Fechado otherwise.
        /// </summary>
        public async Task<ListResponse<LojaStatusModel>> ObterStatusLojaAsync()
        {
            try
            {
                var accessToken = await _authDidiService.ObterToken();

                _logger?.WriteInfo("Obtenção de detalhes da loja 99 Food.");
                var sendResult = await _apiStoreDidiService
                    .GetStoreDetailsAsync(accessToken);

                if (!sendResult.Validate())
                    throw new Exception("Não foi possível definir o status da loja.");

                var apiResponse = sendResult.Content.DeserializeToObject<ApiResponse<object>>();
                apiResponse.ThrowWhenNotSuccess();

                // objDetail is used without a null check, so a JSON null payload makes the next
                // lines throw and ends in a failed ListResponse.
                var objDetail = JsonSerializer.Deserialize<StoreDetailData>((JsonElement)apiResponse.Data);

                var didiConfig = _authDidiService.LerConfiguracao();
                // Overwrites the saved ShopId with the value from the platform; the bind and
                // set-status methods require it.
                didiConfig.ShopId = objDetail.ShopID;
                // Open only when the sub-status is exactly StoredOpened (1). For example, 2
                // (BusinessPaused) and 5 (StoreclosedForTheDay) both save false.
                didiConfig.StoreOpened = (objDetail.SubBizStatus == SubBizStatus.StoredOpened);
                _authDidiService.SalvarConfiguracao(didiConfig);

                var result = new List<LojaStatusModel>();
                // The status follows the flag just saved: true maps to Ok and anything else to
                // Fechado.
                var storeStatus = didiConfig.StoreOpened == true
                                                ? MerchantStatus.Ok
                                                : MerchantStatus.Fechado;

                var validations = new List<LojaStatusModel.Validacao>();

                result.Add(new LojaStatusModel { Status = storeStatus, Validacoes = validations });

                _logger?.WriteInfo("Status definido com sucesso.");

                return new ListResponse<LojaStatusModel>(result);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                return new ListResponse<LojaStatusModel>(ex);
            }
        }
        #endregion

        #region -- Responsible for setting the store status --
        /// <summary>
        /// Switches the store online or offline. It needs ShopId and AppShopId, sends the status
        /// with a token, then saves the open flag from the reply's sub-status. A DidiException
        /// carrying AuthTokenFailed clears saved authentication before the failure is returned.
        /// </summary>
        public async Task<IExecutionResponse> SetStoreStatusAsync(bool online)
        {
            try
            {
                var didiConfig = _authDidiService.LerConfiguracao();
                if (!didiConfig.ShopId.HasValue)
                    throw new Exception("Configuração da 99 Food inválido.");

                if (String.IsNullOrEmpty(didiConfig.AppShopId))
                    throw new Exception("Configuração da 99 Food inválido.");

                // An online value of true sends BizStatus 1 (Online); false sends 2 (Offline).
                var model = new SetStoreStatusRequestModel
                {
                    BizStatus = online ? StoreStatus.Online : StoreStatus.Offline,
                    AutoSwitch = StoreStatusSwitch.OnlineAutomatically
                };
                // Replaces the AutoSwitch from the initializer, so every request sends 3
                // (OnlineOfflineAutomatically).
                model.AutoSwitch = StoreStatusSwitch.OnlineOfflineAutomatically;
                // The token is fetched only after the configuration checks, so an invalid
                // configuration fails without requesting one.
                model.AuthToken = await _authDidiService.ObterToken();

                _logger?.WriteInfo("Iniciando a solicitação de vínculo na 99 Food.");
                var sendResult = await _apiStoreDidiService.SetStoreStatusAsync(model);
                if (!sendResult.Validate())
                    throw new Exception("Não foi possível definir o status da loja.");

                var apiResponse = sendResult.Content.DeserializeToObject<ApiResponse<object>>();
                apiResponse.ThrowWhenNotSuccess();

                // The payload must be a JsonElement, as in the other methods. The JSON fields
                // mapped to bool properties in StoreStatusData must arrive as booleans for this to
                // succeed.
                var statusDetail = JsonSerializer.Deserialize<StoreStatusData>((JsonElement)apiResponse.Data);

                // Reread so the open flag is applied to the latest configuration rather than the
                // copy read before the awaited calls.
                didiConfig = _authDidiService.LerConfiguracao();
                // Same rule as in ObterStatusLojaAsync: only sub-status 1 counts as open.
                didiConfig.StoreOpened = (statusDetail.SubBizStatus == SubBizStatus.StoredOpened);

                _authDidiService.SalvarConfiguracao(didiConfig);

                _logger?.WriteInfo("Status definido com sucesso.");

                return new ExecutionResponse();
            }
            catch (DidiException ex)
            {
                // Only the auth-token error clears saved authentication; any other DidiException
                // just returns the failure. Unlike the general catch, this branch does not log.
                if (ex.ErrorNumber == DidiErrorCodes.AuthTokenFailed)
                    _authDidiService.LimparAutenticacao();

                return new ExecutionResponse(ex);
            }
            catch (Exception ex)
            {
                // Every other failure, including configuration, HTTP and payload errors, is logged
                // and returned without touching authentication.
                _logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }
        #endregion
    }
}
