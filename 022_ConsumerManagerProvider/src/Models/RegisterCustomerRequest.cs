/*
 * Holds the registration body fields on top of the shared Request base, with JSON content and POST
 * fixed in the constructor.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    /// <summary>
    /// Registers a new customer (POST, no authentication).
    /// </summary>
    public class RegisterCustomerRequest : Request
    {
        public int Id { get; set; }
        public int SegmentId { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string AddressZipCode { get; set; }
        public string Address { get; set; }
        public string AddressNumber { get; set; }
        public string AddressComplement { get; set; }
        public string AddressDistrict { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string Country { get; set; }
        public string Phone01 { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }

        /// <summary>
        /// UpdateCustomerRequest derives from this class, and its constructor runs after this one.
        /// It therefore replaces Post with Put while the JSON content type stays.
        /// </summary>
        public RegisterCustomerRequest()
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
        }
    }
}
