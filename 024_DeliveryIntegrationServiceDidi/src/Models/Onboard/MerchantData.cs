/*
 * Describes one merchant for onboarding JSON: identity, address, contacts, tax ids, photo URLs,
 * category, preparation time and weekly business hours. Most string fields carry Required, which
 * DataAnnotations validation checks but System.Text.Json does not, so deserialization alone
 * accepts missing values. Coordinates are nullable and serialize as null when unset.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class MerchantData
    {
        [JsonPropertyName("appShopId")]
        [Required]
        public string AppShopId { get; set; }

        /// <summary>
        /// Required on a non-nullable bool never fails validation, because the value is always true
        /// or false; a missing JSON field reads as false.
        /// </summary>
        [JsonPropertyName("selfBoarding")]
        [Required]
        public bool SelfBoarding { get; set; }

        [JsonPropertyName("name")]
        [Required]
        public string Name { get; set; }

        [JsonPropertyName("city")]
        [Required]
        public string City { get; set; }

        [JsonPropertyName("addr")]
        [Required]
        public string Address { get; set; }

        /// <summary>
        /// Nullable, so an absent coordinate stays null instead of 0, which is itself a valid
        /// position.
        /// </summary>
        [JsonPropertyName("latitude")]
        public double? Latitude { get; set; }

        [JsonPropertyName("longitude")]
        public double? Longitude { get; set; }

        [JsonPropertyName("shopPhoneNumber")]
        [Required]
        public string ShopPhoneNumber { get; set; }

        [JsonPropertyName("contactPerson")]
        [Required]
        public string ContactPerson { get; set; }

        [JsonPropertyName("contactPhoneNumber")]
        [Required]
        public string ContactPhoneNumber { get; set; }

        [JsonPropertyName("contactEmail")]
        [Required]
        public string ContactEmail { get; set; }

        [JsonPropertyName("corporationName")]
        [Required]
        public string CorporationName { get; set; }

        [JsonPropertyName("cpf")]
        [Required]
        public string Cpf { get; set; }

        [JsonPropertyName("cnpj")]
        [Required]
        public string Cnpj { get; set; }

        [JsonPropertyName("shopHeadPhotoUrl")]
        [Required]
        public string ShopHeadPhotoUrl { get; set; }

        [JsonPropertyName("shopFrontPhotoUrl")]
        [Required]
        public string ShopFrontPhotoUrl { get; set; }

        /// <summary>
        /// Not marked Required, so a missing value deserializes as 0.
        /// </summary>
        [JsonPropertyName("shopMainCategoryId")]
        public long ShopMainCategoryId { get; set; }

        /// <summary>
        /// The lower-case property name differs from the others, but the JSON name is set
        /// explicitly, so serialization is unaffected.
        /// </summary>
        [JsonPropertyName("promiseProduceTime")]
        public int promiseProduceTime { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add ranges without a null check.
        /// </summary>
        [JsonPropertyName("shopBizDayTime")]
        public List<BizDayTime> ShopBizDayTime { get; set; } = new List<BizDayTime>();
    }
}
