/*
 * Carries the same client record as ClienteDto under English names, with no behavior of its own;
 * Id sits where ClienteDto has Codigo, and CustomerDetail nests the extra details.
 */
using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// ViewModel com os dados cadastrais do cliente, como vêm do serviço (SaaS).
    /// </summary>
    public class CustomerViewModel
    {
        public int Id { get; set; }
        public int? MainCustomerId { get; set; }
        public int SegmentId { get; set; }
        public string? Name { get; set; }
        public string? CompanyName { get; set; }
        public string? Email { get; set; }
        public string? MainDocument { get; set; }
        public string? SecondaryDocument { get; set; }
        public string? AddressZipCode { get; set; }
        public string? Address { get; set; }
        public string? AddressNumber { get; set; }
        public string? AddressComplement { get; set; }
        public string? AddressDistrict { get; set; }
        public string? AddressCity { get; set; }
        public string? AddressState { get; set; }
        public string? Country { get; set; }
        public string? Phone01 { get; set; }
        public string? Phone02 { get; set; }
        public string? Phone03 { get; set; }
        /// <summary>
        /// Double here but decimal in ClienteDto: converting a double NaN or infinity to decimal
        /// throws OverflowException, while going from decimal to double can lose precision.
        /// </summary>
        public double? Lat { get; set; }
        public double? Lon { get; set; }
        public DateTime? DateBirthOpening { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value stays DateTime.MinValue instead of null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public CustomerDetailViewModel? CustomerDetail { get; set; }
    }
}
