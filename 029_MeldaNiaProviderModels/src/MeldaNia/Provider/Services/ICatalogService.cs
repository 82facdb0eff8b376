using MeldaNia.Provider.Models.Catalog;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaNia.Provider.Services
{
    /// <summary>
    /// Serviço responsável por publicar os itens do merchant (POST /merchants/{item.merchant_id}/items).
    /// </summary>
    public interface ICatalogService
    {
        /// <summary>
        /// Publica uma lista de itens (máximo: 50) do merchant ou importa o catálogo através de uma URL.
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe a nova versão por meio do parâmetro <code>version</code>.
        /// Informe o id do merchant através do parâmetro de rota <code>payload.merchant_id</code>.
        /// </summary>
        /// <param name="request">Dados da publicação de itens.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PublishResponse> PublishAsync(PublishRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Apaga a lista de ids do merchant (DELETE /merchants/{merchantId}/items).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe o número da versão desejada por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Da solicitação de remoção de vários items.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<DeleteResponse> DeleteAsync(DeleteRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Pausar continuadamente por determinado período um ou mais itens do merchant (ProcessBy == Item) ou pausar um ou mais opção de personalização do merchant (ProcessBy == OptionalStep) (PATCH /merchants/{merchant_id}/items/pause).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe o número da versão desejada por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados da pausa nos itens.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<PauseResponse> PauseAsync(PauseRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém todos os items do merchant conforme os filtros informados (GET /merchants/{merchant_id}/items).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta de items de um merchant.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetAllMerchantItemsResponse> GetAllAsync(GetAllMerchantItemsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém um item específico do merchant (GET /merchants/{merchant_id}/items/{id}).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta de um item de um merchant.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantItemResponse> GetAsync(GetMerchantItemRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém uma lista de itens do merchant pelo identificador externo do produto.
        /// Caso não possua alguns dos tamanhos ou adicionais publicado no merchant, esse endpoint retorna:
        /// Opção não publicada: Item Size/Option Group Item
        /// Item não publicado: Product Option Group/Option Group Product
        /// Pode ser utilizado também para evitar um erro 404 enquanto a importação está em processamento.
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta de um item de um merchant pelo ID Externo do produto.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantItemsByProductExternalIdResponse> GetItemsByProductExternalIdAsync(GetMerchantItemsByProductExternalIdRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém uma lista de itens do merchant pelo id tamanho.
        /// Caso não possua alguns dos tamanhos ou adicionais publicado no merchant, esse endpoint retorna:
        /// Opção não publicada: Item Size/Option Group Item
        /// Item não publicado: Product Option Group/Option Group Product
        /// Pode ser utilizado também para evitar um erro 404 enquanto a importação está em processamento.
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta de items de um merchant pelo tamanho.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetMerchantItemsBySizeIdResponse> GetItemsBySizeIdAsync(GetMerchantItemsBySizeIdRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Atualiza os campos de has_photo do item do merchant (PATCH /merchants/{merchant_id}/items/has-photos).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// Informe o número da versão desejada por meio do parâmetro <code>version</code>.
        /// </summary>
        /// <param name="request">Dados de controle de has_photo dos items.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<UpdateHasPhotoResponse> UpdateHasPhotoAsync(UpdateHasPhotoRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém dados de item e suas opções de personalização do merchant de acordo com os ids informados (GET /merchants/{merchant_id}/items/detailed).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta de items de um merchant por ids.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetItemsByMerchantIdAndIdsResponse> GetItemsByMerchantIdAndIdsAsync(GetItemsByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Obtém o resumo dos items do merchant baseado nos ids informados através do header "x-merchant_id-ids" (comecando com "id:" segue ids separados por "," caso contrario enviar "url:" com valor em base64({url}?ids={ids separados por ","})) (GET /merchants/{merchant_id}/items/summary).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta do resumo de items de um merchant por ids.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetSummaryByMerchantIdAndIdsResponse> GetSummaryByMerchantIdAndIdsAsync(GetSummaryByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the images of the merchant's items; the request carries the merchant and any
        /// filters, like the other merchant item queries.
        /// </summary>
        Task<GetMerchantItemsImagesResponse> GetItemsImagesByMerchantAsync(GetMerchantItemsImagesRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Publishes one image for a merchant item; the name ends in "By" with nothing after it, so
        /// callers must use it exactly as it is written.
        /// </summary>
        Task<PublishItemImageResponse> PublishItemImageByAsync(PublishItemImageRequest request, CancellationToken cancellationToken= default);

        /// <summary>
        /// Returns the image of a single merchant item, identified by the merchant and the item id
        /// in the request.
        /// </summary>
        Task<GetMerchantItemImageResponse> GetItemImageByMerchantItemIdAsync(GetMerchantItemImageRequest request, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Obtém o resumo dos items do merchant baseado nos ids informados através do header "x-merchant_id-ids" (comecando com "id:" segue ids separados por "," caso contrario enviar "url:" com valor em base64({url}?ids={ids separados por ","})) (GET /merchants/{merchant_id}/items/loyalty).
        /// O acesso a esse endpoint deve ser feito com o header <code>CS-Service-Signature</code>.
        /// </summary>
        /// <param name="request">Parâmetros de consulta do resumo de items de um merchant por ids de carimbo fidelidade.</param>
        /// <param name="cancellationToken">Token de cancelamento.</param>
        Task<GetSummaryByMerchantIdAndIdsResponse> GetLoyaltySummaryAsync(GetSummaryByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default);
    }
}
