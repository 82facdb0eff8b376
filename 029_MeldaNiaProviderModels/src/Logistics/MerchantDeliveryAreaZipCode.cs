/*
 * One zip code range of a delivery area, with optional end and house-number bounds.
 */
namespace MeldaNia.Provider.Models.Logistics
{
    public class MerchantDeliveryAreaZipCode
    {
        public string Id { get; set; }

        public string AreaId { get; set; }

        public int ExternalId { get; set; }

        public int InitialZipCode { get; set; }

        /// <summary>
        /// Nullable bounds; only InitialZipCode is non-nullable.
        /// </summary>
        public int? LastZipCode { get; set; }

        public int? InitialNumber { get; set; }

        public int? LastNumber { get; set; }
    }
}
