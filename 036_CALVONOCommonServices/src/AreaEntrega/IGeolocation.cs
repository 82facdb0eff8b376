/*
 * Holds a latitude and longitude as read-write doubles; IEndereco carries two of these.
 */
using CALVONO.Common.Services.AreaEntrega;
using Consumer.CommonObjects.Responses;

namespace CALVONO.Common.Services.AreaEntrega
{
    public interface IGeolocation
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}
