/*
 * Customer, delivery address and payment method parts of a marketplace order, named in lowercase.
 * Method groups an amount and currency with a prepaid flag and the wallet, card, cash and
 * transaction objects. Any of those objects is a reference that can be null.
 */
namespace DeliveryIntegration.Domain.Models.Responses
{
    public class Customer
    {
        public string id { get; set; }
        public string name { get; set; }
        public string documentNumber { get; set; }
        public string documentType { get; set; }
        public Phone phone { get; set; }
        /// <summary>
        /// Nullable, so a missing count stays null rather than becoming 0.
        /// </summary>
        public int? ordersCountOnMerchant { get; set; }
        public string segmentation { get; set; }
    }

    public class DeliveryAddress
    {
        public string streetName { get; set; }
        public string streetNumber { get; set; }
        public string formattedAddress { get; set; }
        public string neighborhood { get; set; }
        public string complement { get; set; }
        public string postalCode { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
        public string reference { get; set; }
        public Coordinates coordinates { get; set; }
    }

    public class Method
    {
        public double value { get; set; }
        public string currency { get; set; }
        public string method { get; set; }
        public string type { get; set; }
        public bool prepaid { get; set; }
        public Wallet wallet { get; set; }
        public Card card { get; set; }
        public Cash cash { get; set; }
        public Transaction transaction { get; set; }
    }
}
