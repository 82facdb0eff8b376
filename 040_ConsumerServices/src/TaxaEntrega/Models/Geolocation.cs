/*
 * A plain latitude and longitude pair implementing IGeolocation, filled by geocoding and tested
 * against delivery polygons.
 */
using CALVONO.Common.Services.AreaEntrega;

namespace Consumer.Services.TaxaEntrega.Models
{
    public class Geolocation : IGeolocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
