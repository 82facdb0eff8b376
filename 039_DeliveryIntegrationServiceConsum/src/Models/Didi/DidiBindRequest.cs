/*
 * Body of the Didi store bind: Didi's numeric shop id and the app's own shop id.
 */
namespace DeliveryIntegration.Service.Consumer.Models.Didi
{
    public class DidiBindRequest
    {
        public long ShopID { get; set; }
        public string AppShopID { get; set; }
    }
}
