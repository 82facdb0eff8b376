/*
 * Plain data classes for a geocoding JSON reply: a status plus a list of results, each with
 * address parts, a formatted address and a geometry whose point, bounds and viewport all reuse
 * Location.
 */
using System.Collections.Generic;

namespace CALVONO.Common.Mapas
{
    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }

    /// <summary>
    /// A box given by its northeast and southwest corner points.
    /// </summary>
    public class Bounds
    {
        public Location northeast { get; set; }
        public Location southwest { get; set; }
    }

    public class Result
    {
        public List<AddressComponent> address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public bool partial_match { get; set; }
        public List<string> types { get; set; }
        public string place_id { get; set; }
    }

    public class Location
    {
        /// <summary>
        /// Location has no parameterless constructor, so any code or deserializer that creates one
        /// must supply lat and lng here; the setters still allow later changes.
        /// </summary>
        public Location(double lat, double lng)
        {
            this.lat = lat;
            this.lng = lng;
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Geometry
    {
        public Bounds bounds { get; set; }
        public Location location { get; set; }
        public string location_type { get; set; }
        public Bounds viewport { get; set; }
    }

    public class GoogleGeoCodeResponse
    {
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
