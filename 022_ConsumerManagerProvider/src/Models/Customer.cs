/*
 * Holds a customer record from the manager server on top of the shared Response base. It covers
 * identity, contact and address, optional coordinates, a birth or opening date, the creation time
 * and a nested CustomerDetail.
 */
using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models
{
    /// <summary>
    /// A customer as the manager server returns it.
    /// </summary>
    public class Customer : Response
    {
        public int Id { get; set; }
        /// <summary>
        /// Null when the reply has no value, whereas the non-nullable Id and SegmentId read 0 in
        /// that case.
        /// </summary>
        public int? MainCustomerId { get; set; }
        public int SegmentId { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string MainDocument { get; set; }
        public string SecondaryDocument { get; set; }
        public string AddressZipCode { get; set; }
        public string Address { get; set; }
        public string AddressNumber { get; set; }
        public string AddressComplement { get; set; }
        public string AddressDistrict { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string Country { get; set; }
        public string Phone01 { get; set; }
        public string Phone02 { get; set; }
        public string Phone03 { get; set; }
        /// <summary>
        /// Nullable, so a missing coordinate stays distinct from one at zero.
        /// </summary>
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }
        public DateTime? DateBirthOpening { get; set; }
        public DateTime CreatedAt { get; set; }
        public CustomerDetail CustomerDetail { get; set; }
    }
}
