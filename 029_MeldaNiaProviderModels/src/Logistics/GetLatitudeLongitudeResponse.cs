using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

/// <summary>
/// Snake_case names match the geocoding JSON keys directly; renaming them breaks binding unless a
/// naming policy is added.
/// </summary>
public class GetLatitudeLongitudeResponse : Response
{
    /// <summary>
    /// Success is set by this client, not read from the geocoding fields.
    /// </summary>
    public bool Success { get; set; }
    public List<AddressComponent> address_components { get; set; }
    public string formatted_address { get; set; }
    public Geometry geometry { get; set; }
    public bool partial_match { get; set; }
    public List<string> types { get; set; }
    public string place_id { get; set; }
}

public class AddressComponent
{
    public string long_name { get; set; }
    public string short_name { get; set; }
    public List<string> types { get; set; }
}

public class Bounds
{
    public Location northeast { get; set; }
    public Location southwest { get; set; }
}

/// <summary>
/// Its only constructor takes arguments, so a deserializer must bind lat and lng through those
/// parameters.
/// </summary>
public class Location
{
    public Location(double lat, double lng)
    {
        this.lat = lat;
        this.lng = lng;
    }

    public double lat { get; set; }
    public double lng { get; set; }
}

/// <summary>
/// Location is the geocoded point; bounds and viewport are boxes that may be null.
/// </summary>
public class Geometry
{
    public Bounds bounds { get; set; }
    public Location location { get; set; }
    public string location_type { get; set; }
    public Bounds viewport { get; set; }
}
