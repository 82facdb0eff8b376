/*
 * Maps an order-detail JSON response onto plain objects through System.Text.Json attributes, with
 * an envelope whose data member nests the order, price, shop, address, item and promotion types.
 * Money arrives as integer amounts: the serializer writes each one through a setter-backed "Raw"
 * property into a private field, and a get-only decimal property divides that field by 100 on
 * every read. Nullable raw amounts stay null in decimal form, while non-nullable ones read as zero
 * when the key is absent. Each item's external id arrives as a JSON string and is parsed lazily on
 * first access, then cached.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Domain.Models.Responses
{
    /// <summary>
    /// Response envelope: Errno, Errmsg, RequestId and Time sit beside the payload, and Data stays
    /// null when the "data" key is missing, so readers must null-check it before reaching the
    /// order.
    /// </summary>
    public class OrderDetailDidiResponse
    {
        /// <summary>
        /// Nothing in these types reads Errno, so deciding whether Data is usable is left to the
        /// caller.
        /// </summary>
        [JsonPropertyName("errno")]
        public int Errno { get; set; }
        
        [JsonPropertyName("errmsg")]
        public string Errmsg { get; set; }
        
        [JsonPropertyName("requestId")]
        public string RequestId { get; set; }
        
        [JsonPropertyName("time")]
        public long Time { get; set; }
        
        [JsonPropertyName("data")]
        public OrderInfo Data { get; set; }
    }

    /// <summary>
    /// Order payload whose timestamps and ETAs are kept as raw long values with no conversion,
    /// unlike the monetary fields, which go through the divide-by-100 helpers.
    /// </summary>
    public class OrderInfo
    {
        [JsonPropertyName("order_id")]
        public long OrderId { get; set; }
        
        [JsonPropertyName("status")]
        public int Status { get; set; }
        
        [JsonPropertyName("order_index")]
        public int OrderIndex { get; set; }
        
        [JsonPropertyName("remark")]
        public string Remark { get; set; }
        
        [JsonPropertyName("country")]
        public string Country { get; set; }
        
        [JsonPropertyName("city_id")]
        public long CityId { get; set; }
        
        [JsonPropertyName("timezone")]
        public string Timezone { get; set; }
        
        [JsonPropertyName("pay_method")]
        public int PayMethod { get; set; }
        
        [JsonPropertyName("pay_channel")]
        public int PayChannel { get; set; }
        
        [JsonPropertyName("delivery_type")]
        public int DeliveryType { get; set; }
        
        [JsonPropertyName("delivery_eta")]
        public long DeliveryEta { get; set; }
        
        [JsonPropertyName("expected_cook_eta")]
        public long ExpectedCookEta { get; set; }
        
        [JsonPropertyName("expected_arrived_eta")]
        public long ExpectedArrivedEta { get; set; }
        
        [JsonPropertyName("create_time")]
        public long CreateTime { get; set; }
        
        [JsonPropertyName("pay_time")]
        public long PayTime { get; set; }
        
        [JsonPropertyName("complete_time")]
        public long CompleteTime { get; set; }
        
        [JsonPropertyName("cancel_time")]
        public long CancelTime { get; set; }
        
        [JsonPropertyName("shop_confirm_time")]
        public long ShopConfirmTime { get; set; }
        
        [JsonPropertyName("price")]
        public PriceInfo Price { get; set; }
        
        [JsonPropertyName("shop")]
        public ShopInfo Shop { get; set; }
        
        [JsonPropertyName("receive_address")]
        public ReceiveAddress ReceiveAddress { get; set; }
        
        /// <summary>
        /// Both lists stay null rather than empty when their keys are absent.
        /// </summary>
        [JsonPropertyName("order_items")]
        public List<OrderItem> OrderItems { get; set; }
        
        [JsonPropertyName("promotions")]
        public List<Promotion> Promotions { get; set; }
        
        [JsonPropertyName("shopper_info")]
        public ShopperInfo ShopperInfo { get; set; }
        
        // ✅ Campos privados (armazenam valores raw)
        private long? _changeFor;
        
        // ✅ Construtor padrão
        public OrderInfo() { }
        
        // ✅ Propriedades pra serialização (raw values)
        [JsonPropertyName("change_for")]
        public long? ChangeForRaw { get => _changeFor; set => _changeFor = value; }

        // ✅ Propriedades normalizadas (apenas devolvem valores tratados)
        public decimal? ChangeFor => ConvertToNullableDecimal(_changeFor);
        
        // Helper methods pra conversão de valores monetários
        private static decimal? ConvertToNullableDecimal(long? value)
        {
            // The long is widened to decimal before dividing, so no digits are lost: 5000 gives
            // 50.00m, 5 gives 0.05m, and a null change_for stays null instead of becoming zero.
            return value.HasValue ? value.Value / 100m : (decimal?)null;
        }
    }

    /// <summary>
    /// Price breakdown split into non-nullable and nullable raw amounts; under default serializer
    /// options a JSON null for a non-nullable long fails deserialization, while the nullable fields
    /// accept it and keep null.
    /// </summary>
    public class PriceInfo
    {
        // ✅ Campos privados (armazenam valores raw)
        private long _orderPrice;
        private long _itemsDiscount;
        /// <summary>
        /// Nullable backing fields let an absent or null amount be told apart from zero, and their
        /// decimal counterparts pass that null through.
        /// </summary>
        private long? _realPrice;
        private long? _realPayPrice;
        private long? _storeChargedDeliveryPrice;
        private long? _deliveryPrice;
        private long _deliveryDiscount;
        private long _refundPrice;
        private long? _shopPaidMoney;
        private long? _customerNeedPayingMoney;
        private long? _inSaleRefundToCFee;
        
        /// <summary>
        /// The setter is the only path into the backing field, so these Raw properties are what
        /// deserialization fills and what any code building a PriceInfo by hand must set.
        /// </summary>
        [JsonPropertyName("order_price")]
        public long OrderPriceRaw { get => _orderPrice; set => _orderPrice = value; }
        
        [JsonPropertyName("items_discount")]
        public long ItemsDiscountRaw { get => _itemsDiscount; set => _itemsDiscount = value; }
        
        [JsonPropertyName("real_price")]
        public long? RealPriceRaw { get => _realPrice; set => _realPrice = value; }
        
        [JsonPropertyName("real_pay_price")]
        public long? RealPayPriceRaw { get => _realPayPrice; set => _realPayPrice = value; }
        
        [JsonPropertyName("store_charged_delivery_price")]
        public long? StoreChargedDeliveryPriceRaw { get => _storeChargedDeliveryPrice; set => _storeChargedDeliveryPrice = value; }
        
        [JsonPropertyName("delivery_price")]
        public long? DeliveryPriceRaw { get => _deliveryPrice; set => _deliveryPrice = value; }
        
        [JsonPropertyName("delivery_discount")]
        public long DeliveryDiscountRaw { get => _deliveryDiscount; set => _deliveryDiscount = value; }
        
        [JsonPropertyName("refund_price")]
        public long RefundPriceRaw { get => _refundPrice; set => _refundPrice = value; }
        
        [JsonPropertyName("shop_paid_money")]
        public long? ShopPaidMoneyRaw { get => _shopPaidMoney; set => _shopPaidMoney = value; }
        
        [JsonPropertyName("customer_need_paying_money")]
        public long? CustomerNeedPayingMoneyRaw { get => _customerNeedPayingMoney; set => _customerNeedPayingMoney = value; }
        
        [JsonPropertyName("in_sale_refund_to_c_fee")]
        public long? InSaleRefundToCFeeRaw { get => _inSaleRefundToCFee; set => _inSaleRefundToCFee = value; }

        // ✅ Campos normalizados (apenas devolvem valores tratados)
        public decimal OrderPrice => ConvertToDecimal(_orderPrice);
        /// <summary>
        /// These have no setter, so deserialization skips them; each read recomputes from the
        /// backing field, so changing a Raw property is reflected at once.
        /// </summary>
        public decimal ItemsDiscount => ConvertToDecimal(_itemsDiscount);
        public decimal? RealPrice => ConvertToNullableDecimal(_realPrice);
        public decimal? RealPayPrice => ConvertToNullableDecimal(_realPayPrice);
        public decimal? StoreChargedDeliveryPrice => ConvertToNullableDecimal(_storeChargedDeliveryPrice);
        public decimal? DeliveryPrice => ConvertToNullableDecimal(_deliveryPrice);
        public decimal DeliveryDiscount => ConvertToDecimal(_deliveryDiscount);
        public decimal RefundPrice => ConvertToDecimal(_refundPrice);
        public decimal? ShopPaidMoney => ConvertToNullableDecimal(_shopPaidMoney);
        public decimal? CustomerNeedPayingMoney => ConvertToNullableDecimal(_customerNeedPayingMoney);
        public decimal? InSaleRefundToCFee => ConvertToNullableDecimal(_inSaleRefundToCFee);

        /// <summary>
        /// Left null when "others_fees" is absent, so its fee properties cannot be read without a
        /// null check.
        /// </summary>
        [JsonPropertyName("others_fees")]
        public OtherFees OthersFees { get; set; }
        
        /// <summary>
        /// Currency plays no part in the conversion; every amount is divided by 100 whatever its
        /// value.
        /// </summary>
        [JsonPropertyName("currency")]
        public string Currency { get; set; }
        
        // Helper methods pra conversão de valores monetários
        private static decimal ConvertToDecimal(long value)
        {
            // Worked values: 1999 becomes 19.99m and -250 becomes -2.50m, since the sign is kept.
            return value / 100m;
        }
        
        private static decimal? ConvertToNullableDecimal(long? value)
        {
            // Null maps to null, so a missing real_price is not treated as a zero price.
            return value.HasValue ? value.Value / 100m : (decimal?)null;
        }
    }

    /// <summary>
    /// All five fees are non-nullable, so an absent key reads as 0.00m rather than null.
    /// </summary>
    public class OtherFees
    {
        // ✅ Campos privados (armazenam valores raw)
        private long _smallOrderPrice;
        private long _totalTipMoney;
        private long _servicePrice;
        private long _couponDiscount;
        private long _mealTopUpPrice;
        
        [JsonPropertyName("small_order_price")]
        public long SmallOrderPriceRaw { get => _smallOrderPrice; set => _smallOrderPrice = value; }
        
        [JsonPropertyName("total_tip_money")]
        public long TotalTipMoneyRaw { get => _totalTipMoney; set => _totalTipMoney = value; }
        
        [JsonPropertyName("service_price")]
        public long ServicePriceRaw { get => _servicePrice; set => _servicePrice = value; }
        
        [JsonPropertyName("coupon_discount")]
        public long CouponDiscountRaw { get => _couponDiscount; set => _couponDiscount = value; }
        
        [JsonPropertyName("meal_top_up_price")]
        public long MealTopUpPriceRaw { get => _mealTopUpPrice; set => _mealTopUpPrice = value; }

        // ✅ Propriedades normalizadas (apenas devolvem valores tratados)
        public decimal SmallOrderPrice => ConvertToDecimal(_smallOrderPrice);
        public decimal TotalTipMoney => ConvertToDecimal(_totalTipMoney);
        public decimal ServicePrice => ConvertToDecimal(_servicePrice);
        public decimal CouponDiscount => ConvertToDecimal(_couponDiscount);
        public decimal MealTopUpPrice => ConvertToDecimal(_mealTopUpPrice);
        
        // Helper method pra conversão de valores monetários
        private static decimal ConvertToDecimal(long value)
        {
            // Same scaling as the other helpers: 300 becomes 3.00m.
            return value / 100m;
        }
    }

    /// <summary>
    /// Shop identity and contact data, with ShopPhone left null when "shop_phone" is missing.
    /// </summary>
    public class ShopInfo
    {
        [JsonPropertyName("shop_id")]
        public long ShopId { get; set; }
        
        [JsonPropertyName("app_shop_id")]
        public string AppShopId { get; set; }
        
        [JsonPropertyName("shop_addr")]
        public string ShopAddr { get; set; }
        
        [JsonPropertyName("shop_name")]
        public string ShopName { get; set; }
        
        [JsonPropertyName("shop_phone")]
        public List<ShopPhone> ShopPhone { get; set; }
    }

    /// <summary>
    /// CallingCode and Phone are numeric here but strings in ReceiveAddress, so under default
    /// options each JSON value must match its declared type or deserialization fails.
    /// </summary>
    public class ShopPhone
    {
        [JsonPropertyName("calling_code")]
        public int CallingCode { get; set; }
        
        [JsonPropertyName("phone")]
        public long Phone { get; set; }
        
        [JsonPropertyName("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Delivery address; apart from Uid and the coordinates, every field is a string and stays null
    /// when its key is absent.
    /// </summary>
    public class ReceiveAddress
    {
        [JsonPropertyName("uid")]
        public long Uid { get; set; }
        
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("first_name")]
        public string FirstName { get; set; }
        
        [JsonPropertyName("last_name")]
        public string LastName { get; set; }
        
        [JsonPropertyName("calling_code")]
        public string CallingCode { get; set; }
        
        [JsonPropertyName("phone")]
        public string Phone { get; set; }
        
        [JsonPropertyName("city")]
        public string City { get; set; }
        
        [JsonPropertyName("country_code")]
        public string CountryCode { get; set; }
        
        [JsonPropertyName("poi_address")]
        public string PoiAddress { get; set; }
        
        [JsonPropertyName("house_number")]
        public string HouseNumber { get; set; }
        
        /// <summary>
        /// Non-nullable doubles, so a missing coordinate reads as 0 rather than null.
        /// </summary>
        [JsonPropertyName("poi_lat")]
        public double PoiLat { get; set; }
        
        [JsonPropertyName("poi_lng")]
        public double PoiLng { get; set; }
        
        [JsonPropertyName("coordinate_type")]
        public string CoordinateType { get; set; }
        
        [JsonPropertyName("poi_display_name")]
        public string PoiDisplayName { get; set; }
        
        [JsonPropertyName("state")]
        public string State { get; set; }
        
        [JsonPropertyName("district")]
        public string District { get; set; }
        
        [JsonPropertyName("street_name")]
        public string StreetName { get; set; }
        
        [JsonPropertyName("street_number")]
        public string StreetNumber { get; set; }
        
        [JsonPropertyName("postal_code")]
        public string PostalCode { get; set; }
        
        [JsonPropertyName("complement")]
        public string Complement { get; set; }
        
        [JsonPropertyName("reference")]
        public string Reference { get; set; }
        
        [JsonPropertyName("virtual_phone_number")]
        public string VirtualPhoneNumber { get; set; }
        
        [JsonPropertyName("handover_page_url")]
        public string HandoverPageUrl { get; set; }
        
        [JsonPropertyName("locator")]
        public string Locator { get; set; }
        
        [JsonPropertyName("handover_code")]
        public string HandoverCode { get; set; }
    }

    /// <summary>
    /// Order line that can nest further lines through SubItemList, each with its own prices and its
    /// own lazily parsed external id.
    /// </summary>
    public class OrderItem
    {
        [JsonPropertyName("app_item_id")]
        public string AppItemId { get; set; }
        
        // ✅ JSON string raw
        [JsonPropertyName("app_external_id")]
        public string AppExternalIdJson { get; set; }
        
        // ✅ Propriedade pública normalizada (método na classe)
        public ExternalIdData AppExternalId 
        { 
            // The first read parses AppExternalIdJson; later reads return the cached object
            // without parsing again.
            get
            {
                // A separate flag rather than a null check on _externalId, so a failed or empty
                // parse is also cached and not retried.
                if (!_externalIdParsed)
                {
                    try 
                    { 
                        // A null string is parsed as "{}", giving an ExternalIdData with null
                        // ProductId and Type; a JSON literal null deserializes to null and is
                        // likewise replaced by an empty instance, so the getter never returns
                        // null.
                        _externalId = System.Text.Json.JsonSerializer.Deserialize<ExternalIdData>(AppExternalIdJson ?? "{}") ?? new ExternalIdData(); 
                    }
                    catch 
                    { 
                        // Malformed JSON is swallowed here and yields the same empty instance as a
                        // missing string, so callers cannot tell the two cases apart.
                        _externalId = new ExternalIdData(); 
                    }
                    // The flag is never reset, so assigning AppExternalIdJson after the first read
                    // does not refresh the cached value.
                    _externalIdParsed = true;
                }
                return _externalId;
            }
        }
        
        // ✅ Campos privados para API DIDI
        private long _totalPrice;
        private long _skuPrice;
        private long _realPrice;
        /// <summary>
        /// Cache for the parsed external id, filled only by the AppExternalId getter.
        /// </summary>
        private ExternalIdData _externalId;
        /// <summary>
        /// Set once the parse has been attempted, whether it succeeded or not.
        /// </summary>
        private bool _externalIdParsed;
        
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("total_price")]
        public long TotalPriceRaw { get => _totalPrice; set => _totalPrice = value; }
        
        [JsonPropertyName("sku_price")]
        public long SkuPriceRaw { get => _skuPrice; set => _skuPrice = value; }
        
        [JsonPropertyName("amount")]
        public int Amount { get; set; }
        
        [JsonPropertyName("remark")]
        public string Remark { get; set; }
        
        /// <summary>
        /// Same type as the parent, so nested items deserialize recursively to any depth the JSON
        /// has.
        /// </summary>
        [JsonPropertyName("sub_item_list")]
        public List<OrderItem> SubItemList { get; set; }
        
        [JsonPropertyName("promo_type")]
        public int PromoType { get; set; }
        
        [JsonPropertyName("real_price")]
        public long RealPriceRaw { get => _realPrice; set => _realPrice = value; }
        
        /// <summary>
        /// A single promotion object alongside a list of them, both using the Promotion type with
        /// its scaled amounts.
        /// </summary>
        [JsonPropertyName("promotion_detail")]
        public Promotion PromotionDetail { get; set; }
        
        [JsonPropertyName("promo_list")]
        public List<Promotion> PromoList { get; set; }
        
        [JsonPropertyName("app_content_id")]
        public string AppContentId { get; set; }
        
        /// <summary>
        /// Unlike app_external_id, this value is kept as a plain string and never parsed.
        /// </summary>
        [JsonPropertyName("content_app_external_id")]
        public string ContentAppExternalId { get; set; }
        
        // ✅ Campos normalizados (apenas devolvem valores tratados)
        public decimal TotalPrice => ConvertToDecimal(_totalPrice);
        /// <summary>
        /// Computed on each read from the raw fields: a raw sku_price of 1250 reads as 12.50m.
        /// </summary>
        public decimal SkuPrice => ConvertToDecimal(_skuPrice);
        public decimal RealPrice => ConvertToDecimal(_realPrice);
        
        // Helper method pra conversão de valores monetários
        private static decimal ConvertToDecimal(long value)
        {
            // Decimal division keeps the result exact, so 1 becomes 0.01m rather than being
            // truncated to zero.
            return value / 100m;
        }
    }

    /// <summary>
    /// Target of the lazy parse in OrderItem; the camelCase keys must match the embedded JSON
    /// exactly, because property name matching is case-sensitive under default options.
    /// </summary>
    public class ExternalIdData
    {
        [JsonPropertyName("productId")]
        public string ProductId { get; set; }
        
        [JsonPropertyName("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Promotion amounts follow the same pattern as the prices: raw longs through setters, decimals
    /// scaled by 100 on read.
    /// </summary>
    public class Promotion
    {
        // ✅ Campos privados para valores monetários raw
        private long _promoDiscount;
        private long _shopSubsidePrice;
        
        [JsonPropertyName("promo_type")]
        public int PromoType { get; set; }
        
        [JsonPropertyName("promo_discount")]
        public long PromoDiscountRaw { get => _promoDiscount; set => _promoDiscount = value; }
        
        [JsonPropertyName("shop_subside_price")]
        public long ShopSubsidePriceRaw { get => _shopSubsidePrice; set => _shopSubsidePrice = value; }

        // ✅ Propriedades normalizadas (apenas devolvem valores tratados)
        public decimal PromoDiscount => ConvertToDecimal(_promoDiscount);
        public decimal ShopSubsidePrice => ConvertToDecimal(_shopSubsidePrice);
        
        // Helper method pra conversão de valores monetários
        private static decimal ConvertToDecimal(long value)
        {
            // Example: a raw promo_discount of 450 reads as 4.50m.
            return value / 100m;
        }
    }

    /// <summary>
    /// Plain contact pair with no conversion; both fields stay null when absent.
    /// </summary>
    public class ShopperInfo
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("phone")]
        public string Phone { get; set; }
    }
}
