/*
 * Declares one async lookup that turns an IEndereco into a latitude and longitude pair wrapped in
 * a SingleResponse.
 */
using CALVONO.Common.Services.Endereco;
using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;

namespace CALVONO.Common.Services.AreaEntrega
{
    public interface IGeolocalizacaoService
    {
        Task<SingleResponse<IGeolocation>> ObterLatitudeLongitudeAsync(IEndereco endereco);
    }
}
