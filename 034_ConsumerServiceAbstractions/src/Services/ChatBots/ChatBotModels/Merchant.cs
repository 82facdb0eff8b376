/*
 * Holds a merchant's details for the chat bot: name, URL, address and phone, which service modes
 * are on, and the minimum order amount. It only carries data.
 */
namespace Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels
{
    public class Merchant
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public bool ShowAddress { get; set; }
        /// <summary>
        /// The three mode flags are independent, so any mix of them can be on.
        /// </summary>
        public bool EatInPlaceEnabled { get; set; }
        public bool PickupEnabled { get; set; }
        public bool DeliveryEnabled { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Decimal amount; zero when not set.
        /// </summary>
        public decimal MinimumOrderAmount { get; set; }
    }
}
