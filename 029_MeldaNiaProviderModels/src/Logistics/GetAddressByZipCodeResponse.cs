using System.Net;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    /// <summary>
    ///     Response for get Address By Zip Code.
    /// </summary>
    public class GetAddressByZipCodeResponse : Response
    {
        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        /// <value>
        ///     The state.
        /// </value>
        public string State { get; set; }

        /// <summary>
        ///     Gets or sets the city.
        /// </summary>
        /// <value>
        ///     The city.
        /// </value>
        public string City { get; set; }

        /// <summary>
        ///     Gets or sets the street.
        /// </summary>
        /// <value>
        ///     The street.
        /// </value>
        public string Street { get; set; }

        /// <summary>
        ///     Gets or sets the district.
        /// </summary>
        /// <value>
        ///     The district.
        /// </value>
        public string District { get; set; }

        /// <summary>
        ///     Gets or sets the complement.
        /// </summary>
        /// <value>
        ///     The complement.
        /// </value>
        public string Complement { get; set; }

        /// <summary>
        ///     Gets or sets the reference.
        /// </summary>
        /// <value>
        ///     The reference.
        /// </value>
        public string Reference { get; set; }

        /// <summary>
        ///     Gets or sets the ZipCode.
        /// </summary>
        /// <value>
        ///     The ZipCode.
        /// </value>
        public string ZipCode { get; set; }

        /// <summary>
        ///     Gets a value indicating whether [zip code not found].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [zip code not found]; otherwise, <c>false</c>.
        /// </value>
        public bool ZipCodeNotFound => StatusCode == HttpStatusCode.NotFound;
    }
}
