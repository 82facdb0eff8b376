/*
 * Generic contract for an order integration. It exposes a provider name and a Ready flag. It also
 * offers an async configuration check returning bool and an async queue check returning TPedido
 * items.
 */
using Consumer.CommonObjects.Responses;
using System.Threading.Tasks;

namespace Consumer.Services.PedidoOnline.Integracoes
{
    public interface IIntegracaoService<TPedido>
    {
        string ProviderName { get; }
        bool Ready { get; }

        Task<SingleResponse<bool>> VerificarConfiguracaoAsync();
        Task<ListResponse<TPedido>> ChecarEProcessarFilaPedidosAsync();
    }
}
