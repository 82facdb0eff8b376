namespace MeldaNia.Provider.Models.Merchants
{
    /// <summary>
    /// Postal address with its coordinates, shared by merchants and customer addresses.
    /// </summary>
    public class Address
    {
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
    }
}
