/*
 * Result holding a Success flag plus address, geometry and place fields, whose snake-case names
 * bind only to keys spelled the same way unless a naming policy maps them.
 */
using System.Collections.Generic;
using CALVONO.Common.Mapas;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class GetLatitudeLongitudeResponse : Response
{
    public bool Success { get; set; }
    public List<AddressComponent> address_components { get; set; }
    public string formatted_address { get; set; }
    public Geometry geometry { get; set; }
    public bool partial_match { get; set; }
    public List<string> types { get; set; }
    public string place_id { get; set; }
}
