/*
 * Splits a bind reply into failure and success shop lists. Neither list is pre-initialized, so a
 * missing JSON field leaves it null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Responses
{
    public class StoreBindData
    {
        [JsonPropertyName("failure_list")]
        public List<ShopInfoFailureResponse> FailureList { get; set; }

        [JsonPropertyName("success_list")]
        public List<ShopInfoSuccessResponse> SuccessList { get; set; }
    }
}
