/*
 * Card data for a payment: optional numeric ids, brand, number, holder, expiration, security code,
 * a token and a nullable save flag. Every field except the ids and the flag is a string.
 */
namespace MeldaNia.Provider.Models.Sales
{
    public class PaymentCard
    {
        public int? Id { get; set; }
        
        public string ExternalId { get; set; }
        
        public int? BrandId { get; set; }

        public string Brand { get; set; }

        public string Number { get; set; }

        public string Holder { get; set; }

        public string Expiration { get; set; }

        public string SecurityCode { get; set; }

        public string Token { get; set; }

        public bool? Save { get; set; }
    }
}
