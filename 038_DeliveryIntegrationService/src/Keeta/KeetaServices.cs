using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Keeta.Services.Merchant;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Keeta
{
    /// <summary>
    /// Keeta orders: event polling, status changes and cancellation reasons.
    /// </summary>
    public interface IKeetaOrdersService
    {
        Task<ListResponse<EventoModel>> ReceberEventosAsync();
        Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationId, OrderStatusChangeParam param);
        List<CancellationType> ListaCodigosCancelamentos();
    }

    /// <summary>
    /// Keeta stores authorized for this merchant, and store onboarding.
    /// </summary>
    public interface IMerchantKeetaService
    {
        Task<ListResponse<KeetaStore>> GetAuthorizedStoresAsync();
        Task<IExecutionResponse> PutMerchantOnboardingAsync();
    }

    /// <summary>
    /// Application data of the Keeta integration (its app secret).
    /// </summary>
    public interface IProviderKeetaService
    {
        Task<SingleResponse<string>> GetAppInfoAsync();
    }
}

namespace DeliveryIntegration.Service.Keeta.Services.Merchant
{
    public class KeetaStore
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public static class KeetaStoreExtensions
    {
        public static IEnumerable<LojaModel> Convert(this IEnumerable<KeetaStore> stores)
        {
            foreach (var store in stores ?? new List<KeetaStore>())
                yield return new LojaModel { Id = store.Id, Nome = store.Name };
        }
    }
}

namespace DeliveryIntegration.Service.Keeta.Utils
{
    /// <summary>
    /// Keeta settings shared by the whole process.
    /// </summary>
    public static class KeetaFlyweight
    {
        public static KeetaOnlineServiceSettings OnlineSettings { get; set; }
    }

    public class KeetaOnlineServiceSettings
    {
        public string AppSecret { get; set; }
    }
}
