/*
 * Describes a JSON POST that adds or updates one customer address for a merchant. It carries the
 * address fields, optional coordinates and a separate manual coordinate pair, and HasAddressId
 * tells an update from an add.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class AddOrUpdateCustomerAddressRequest : Request
    {
        /// <summary>
        /// Only the three-argument constructor assigns this, because the setter is private; with
        /// the token-only constructor it stays null.
        /// </summary>
        public string CustomerId { get; private set; }

        public string MerchantId { get; set; }

        public long? AddressId { get; set; }
        
        public string ContactName { get; set; }

        public bool IsMain { get; set; }

        public string Notes { get; set; }

        public string Reference { get; set; }

        public string ZipCode { get; set; }

        public string Street { get; set; }

        public string Number { get; set; }

        public string Complement { get; set; }

        public string District { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public double? ManualLatitude { get; set; }

        public double? ManualLongitude { get; set; }

        /// <summary>
        /// Chains to the token constructor first, so content type, method and authentication are
        /// set before the two ids are stored.
        /// </summary>
        public AddOrUpdateCustomerAddressRequest(string merchantId, string customerId, string accessToken)
            : this(accessToken)
        {
            MerchantId = merchantId;

            CustomerId = customerId;
        }

        public AddOrUpdateCustomerAddressRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
        }

        /// <summary>
        /// True only for a present, positive id: null gives false, 0 or -3 give false, and 42 gives
        /// true.
        /// </summary>
        public bool HasAddressId() =>
            AddressId.HasValue && AddressId > 0;
    }
}
