/*
 * Routes store-level requests for delivery platforms to the client for the chosen
 * OrderOriginProvider, using a switch or type test on that value in each method. Each method
 * serves only some providers; for the others it returns a default (an empty list, null or false)
 * or, for credential validation, an explicit failure response. Store listing, single-store lookup,
 * store binding and credential validation log any exception and return it wrapped in a response.
 * The logistics, status, interruption and opening-hours methods log and then rethrow, so their
 * callers must handle exceptions themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using DeliveryIntegration.Service.Didi;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Keeta;
using DeliveryIntegration.Service.Keeta.Services.Merchant;
using DeliveryIntegration.Service.OpenDelivery;

namespace DeliveryIntegration.Service;

public class IntegrationMerchantService : IIntegrationMerchantService
{
    /// <summary>
    /// Every call site uses the null-conditional operator, so a null logger skips logging without
    /// breaking the error path.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IIfoodService _ifoodService;
    private readonly ConsumerSettingsModel _consumerSettings;
    private readonly IStoreDidiService _storeDidiService;
    private readonly IOpenDeliveryMerchantService _openDeliveryMerchantService;
    private readonly IMerchantKeetaService _keetaMerchantService;

    public IntegrationMerchantService(ILogger logger,
        ConsumerSettingsModel consumerSettings,
        IIfoodService ifoodService,
        IStoreDidiService storeDidiService,
        IOpenDeliveryMerchantService openDeliveryMerchantService,
        IMerchantKeetaService keetaMerchantService)
    {
        _logger = logger;
        _consumerSettings = consumerSettings;
        _ifoodService = ifoodService;
        _storeDidiService = storeDidiService;
        _openDeliveryMerchantService = openDeliveryMerchantService;
        _keetaMerchantService = keetaMerchantService;
    }

    /// <summary>
    /// Only Ifood and Keeta are handled; any other provider gets a successful response with no
    /// stores.
    /// </summary>
    public async Task<ListResponse<LojaModel>> ObterLojas(OrderOriginProvider app)
    {
        try
        {
            // Starts as an empty sequence so that an unmatched provider yields an empty list
            // instead of a null passed to ListResponse.
            IEnumerable<LojaModel> stores = [];

            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    stores = await _ifoodService.ObterLojas();
                    break;
                case OrderOriginProvider.Keeta:
                    var response = await _keetaMerchantService.GetAuthorizedStoresAsync();
                    // Runs before Model is read, so a failed Keeta response is not converted; any
                    // exception raised here falls into the catch below and becomes an error
                    // ListResponse.
                    response.ThrowWhenFalse();
                    // Maps the Keeta store model into the common LojaModel sequence shared with
                    // the Ifood branch.
                    stores = response.Model.Convert();
                    break;
            }

            return new  ListResponse<LojaModel>(stores);
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ObterLojas));
            // The exception is returned inside the response instead of rethrown, so callers must
            // inspect the response to detect the failure.
            return new ListResponse<LojaModel>(e);
        }
    }

    /// <summary>
    /// Only Ifood is looked up; any other provider returns a SingleResponse that wraps null.
    /// </summary>
    public async Task<SingleResponse<LojaModel>> ObterLoja(OrderOriginProvider app, string merchantId)
    {
        try
        {
            LojaModel loja = null;

            if (app is OrderOriginProvider.Ifood)
            {
                loja = await _ifoodService.ObterLoja(merchantId);
            }

            return new SingleResponse<LojaModel>(loja);
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ObterLoja));
            return new SingleResponse<LojaModel>(e);
        }
    }

    public async Task<IExecutionResponse> VincularLojaAsync(OrderOriginProvider app)
    {
        // Declared outside the try so it can be returned after it; for providers other than Didi
        // and Keeta it stays null, so the caller receives null rather than an ExecutionResponse.
        IExecutionResponse response = null;
        try
        {
            switch (app)
            {
                case OrderOriginProvider.Didi:
                    response = await _storeDidiService.RequestStoreBindAsync();
                    break;
                case OrderOriginProvider.Keeta:
                    response = await _keetaMerchantService.PutMerchantOnboardingAsync();
                    break;
            }    
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(VincularLojaAsync));
            return new ExecutionResponse(e);
        }

        return response;
    }

    /// <summary>
    /// Only OpenDelivery is handled; for other providers the result is null. Unlike
    /// VincularLojaAsync, failures are logged and rethrown, not wrapped.
    /// </summary>
    public async Task<IExecutionResponse> VincularServicoLogisticaAsync(OrderOriginProvider app, MerchantDto merchant)
    {
        try
        {
            IExecutionResponse response = null;
            switch (app)
            {
                case OrderOriginProvider.OpenDelivery:
                    response = await _openDeliveryMerchantService.EnviarMerchantAsync(merchant);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(VincularServicoLogisticaAsync));
            // A bare throw keeps the original stack trace after logging.
            throw;
        }
    }

    /// <summary>
    /// Counterpart of VincularServicoLogisticaAsync that removes the merchant; it has the same
    /// OpenDelivery-only routing, null default and rethrow behaviour.
    /// </summary>
    public async Task<IExecutionResponse> RemoverServicoLogisticaAsync(OrderOriginProvider app, MerchantDto merchant)
    {
        try
        {
            IExecutionResponse response = null;
            switch (app)
            {
                case OrderOriginProvider.OpenDelivery:
                    response = await _openDeliveryMerchantService.RemoverMerchantAsync(merchant);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(RemoverServicoLogisticaAsync));
            throw;
        }
    }

    /// <summary>
    /// Valida se as credenciais da configuração de logística são válidas.
    /// </summary>
    public async Task<IExecutionResponse> ValidarCredenciaisServicoLogisticaAsync(OrderOriginProvider app, OpenDeliveryConfig config)
    {
        try
        {
            // Only OpenDelivery has a validator; its response is returned as is.
            if (app is OrderOriginProvider.OpenDelivery)
            {
                return await _openDeliveryMerchantService.ValidarCredenciaisAsync(config);
            }

            // Unlike the sibling methods that return null, an unsupported provider gets an
            // explicit unsuccessful response carrying a message.
            return new ExecutionResponse(false, "Validação de credenciais não disponível para este provedor.");
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ValidarCredenciaisServicoLogisticaAsync));
            return new ExecutionResponse(e);
        }
    }

    /// <summary>
    /// Ifood and Didi supply their own status lists; any other provider returns null, not an empty
    /// ListResponse.
    /// </summary>
    public async Task<ListResponse<LojaStatusModel>> ObterStatusLoja(OrderOriginProvider app)
    {
        try
        {
            ListResponse<LojaStatusModel> response = null;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.ObterStatusLojaAsync();
                    break;
                case OrderOriginProvider.Didi:
                    response = await _storeDidiService.ObterStatusLojaAsync();
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ObterStatusLoja));
            throw;
        }
    }

    /// <summary>
    /// Only Didi supports changing status; the online flag is forwarded unchanged (true to open,
    /// false to close), and other providers get null.
    /// </summary>
    public async Task<IExecutionResponse> AlterarStatusLojaAsync(OrderOriginProvider app, bool online)
    {
        try
        {
            IExecutionResponse response = null;
            switch (app)
            {
                case OrderOriginProvider.Didi:
                    response = await _storeDidiService.SetStoreStatusAsync(online);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(AlterarStatusLojaAsync));
            throw;
        }
    }

    /// <summary>
    /// Only Ifood is queried; other providers get null instead of an empty list, so callers must
    /// null-check.
    /// </summary>
    public async Task<IList<MerchantInterruptionModel>> ListarInterrupcoes(OrderOriginProvider app, string merchantId)
    {
        try
        {
            IList<MerchantInterruptionModel> response = null;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.ListarInterrupcoes(merchantId);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ListarInterrupcoes));
            throw;
        }
    }

    /// <summary>
    /// Description and the start and end times are passed to Ifood unchanged; no check that start
    /// precedes end is made here. Other providers return null.
    /// </summary>
    public async Task<MerchantInterruptionModel> CriarInterrupcao(OrderOriginProvider app, string merchantId, string description, DateTime start, DateTime end)
    {
        try
        {
            MerchantInterruptionModel response = null;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.CriarInterrupcao(merchantId, description, start, end);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(CriarInterrupcao));
            throw;
        }
    }

    /// <summary>
    /// Returns false for any provider other than Ifood, which looks the same to the caller as a
    /// deletion that Ifood reported as unsuccessful.
    /// </summary>
    public async Task<bool> ExcluirInterrupcao(OrderOriginProvider app, string merchantId, string interruptionId)
    {
        try
        {
            var response = false;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.ExcluirInterrupcao(merchantId, interruptionId);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ExcluirInterrupcao));
            throw;
        }
    }

    /// <summary>
    /// Only Ifood is queried for opening hours; other providers return null.
    /// </summary>
    public async Task<GetOpeningHoursModel> ListarHorariosDeAbertura(OrderOriginProvider app, string merchantId)
    {
        try
        {
            GetOpeningHoursModel response = null;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.ListarHorariosDeAbertura(merchantId);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(ListarHorariosDeAbertura));
            throw;
        }
    }

    /// <summary>
    /// Sends the given opening hours to Ifood and returns the model it gives back; other providers
    /// return null without sending anything.
    /// </summary>
    public async Task<PutOpeningHoursModel> CriarHorariosDeAbertura(OrderOriginProvider app, string merchantId, PutOpeningHoursModel putOpeningHours)
    {
        try
        {
            PutOpeningHoursModel response = null;
            switch (app)
            {
                case OrderOriginProvider.Ifood:
                    response = await _ifoodService.CriarHorariosDeAbertura(merchantId, putOpeningHours);
                    break;
            }

            return response;
        }
        catch (Exception e)
        {
            _logger?.WriteException(e, nameof(CriarHorariosDeAbertura));
            throw;
        }
    }
}
