/*
 * Polygon text for one delivery area, linked to it by AreaId.
 */
namespace MeldaNia.Provider.Models.Logistics;

public class MerchantDeliveryAreaPolygon
{
    public string Id { get; set; }

    public string AreaId { get; set; }

    public string Polygon { get; set; }
}
