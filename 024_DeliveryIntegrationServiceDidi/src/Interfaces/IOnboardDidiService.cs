/*
 * Declares onboarding submission of MerchantData, returning an IExecutionResponse, and a map of
 * integer error codes to text.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Service.Didi.Models.Onboard;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IOnboardDidiService
    {
        Task<IExecutionResponse> EnviarOnboardAsync(MerchantData data);
        Dictionary<int, string> ListaCodigosErro();
    }
}
