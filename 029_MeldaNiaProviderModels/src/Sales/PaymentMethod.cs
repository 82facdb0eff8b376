namespace MeldaNia.Provider.Models.Sales
{
    /// <summary>
    /// Payment method of an order payment: its type and, for cards, the brand.
    /// </summary>
    public class PaymentMethod
    {
        public int Id { get; set; }

        public int? BrandId { get; set; }

        public string BrandName { get; set; }

        public int TypeId { get; set; }

        public string TypeName { get; set; }
    }
}
