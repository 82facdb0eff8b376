/*
 * Groups an app id, secret and shop id; with no JSON names set, they serialize under the
 * snake_case property names.
 */
namespace DeliveryIntegration.Service.Didi.Models
{
    public class AuthRequestParams
    {
        public long app_id { get; set; }

        public string app_secret { get; set; }

        public string app_shop_id { get; set; }
    }
}
