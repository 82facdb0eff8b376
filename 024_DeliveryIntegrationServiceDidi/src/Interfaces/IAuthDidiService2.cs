/*
 * Declares three asynchronous token getters that return text, one of them with forcarRefresh
 * defaulting to false. It also declares synchronous methods that read and save a DidiConfig, plus
 * two void methods.
 */
using DeliveryIntegration.Domain.Models.Didi;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi
{
    public interface IAuthDidiService2
    {
        Task<string> ObterTokenConsumerAsync();
        Task<string> ObterToken(bool forcarRefresh = false);
        Task<string> ObterTokenSemAppShopId();
        DidiConfig LerConfiguracao();
        void SalvarConfiguracao(DidiConfig config);
        void LimparDesconexao(string origem);
        void LimparAutenticacao();
    }
}
