/*
 * A saved customer address. It extends Address with the id, contact, main flag, notes, reference
 * and manual coordinates that AddOrUpdateCustomerAddressRequest also sends.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantCustomerAddress : Address
    {
        /// <summary>
        /// Non-nullable here, unlike the request's long? AddressId.
        /// </summary>
        public long AddressId { get; set; }
        
        public string ContactName { get; set; }

        public bool IsMain { get; set; }

        public string Reference { get; set; }
        
        public string Notes { get; set; }

        public double? ManualLatitude { get; set; }
        
        public double? ManualLongitude { get; set; }
    }
}
