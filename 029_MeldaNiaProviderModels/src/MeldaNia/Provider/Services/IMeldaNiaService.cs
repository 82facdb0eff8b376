using MeldaNia.Provider.Models.MeldaNia;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço base de operações gerais do MeldaNia, como limpeza de cache e configurações gerais.
    /// </summary>
    public interface IMeldaNiaService
    {
       /// <summary>
        /// Transparente para o cliente.
        /// Apaga todo o cache remoto e em memória usado pelo MeldaNia para funcionar.
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros dos cabeçalhos.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<ClearAllFromCacheResponse> ClearAllFromCacheAsync(ClearAllFromCacheRequest request, CancellationToken cancellationToken = default);
    }
}
