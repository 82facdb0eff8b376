/*
 * Presents one order's details. It copies the order fields from the service response and formats
 * dates, times and amounts as strings. It also maps the preparation, dispatch and delivery
 * timestamps to CSS class names, one per step from creation to delivery. A step is "active" once
 * its timestamp is set, "next" when the step before it is done, and "future" otherwise.
 * ConvertFrom also normalizes the origin text and fills in a placeholder when no delivery man is
 * given.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdOrderDetailViewModel
    {
        public int orderId { get; set; }
        public string orderCustomerName { get; set; }
        public string orderCustomerPhone { get; set; }
        public string orderCustomerEmail { get; set; }
        public string orderAddress { get; set; }
        public string orderOrigin { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public string orderDeliveryMan { get; set; }
        public DateTime orderCreatedDateTime { get; set; }
        public DateTime? orderPreparationDateTime { get; set; }
        public DateTime? orderPreparationLimitDateTime { get; set; }
        public DateTime? orderDispatchDateTime { get; set; }
        public DateTime? orderDispatchLimitDateTime { get; set; }
        public DateTime? orderDeliveryDateTime { get; set; }
        public DateTime? orderDeliveryLimitDateTime { get; set; }
        public decimal orderSubtotalPrice { get; set; }
        public decimal orderDeliveryFee { get; set; }
        public decimal orderTotalPrice { get; set; }

        public string orderCreatedDateFormatted
        {
            get
            {
                // "yyy" prints the year with at least three digits, so 2024 still shows as 2024.
                // The '/' becomes the current culture's date separator.
                return orderCreatedDateTime.ToString("dd/MM/yyy");
            }
        }
        public string orderCreatedTimeFormatted
        {
            get
            {
                // The quoted 'h' is a literal and HH is the 24-hour clock, so 14:07 shows as
                // 14h07.
                return orderCreatedDateTime.ToString("HH'h'mm");
            }
        }
        public string orderPreparationTimeFormatted
        {
            get
            {
                // Each nullable time below is formatted the same way and gives an empty string
                // when that step has no timestamp.
                return orderPreparationDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderPreparationLimitTimeFormatted
        {
            get
            {
                return orderPreparationLimitDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderDispatchTimeFormatted
        {
            get
            {
                return orderDispatchDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderDispatchLimitTimeFormatted
        {
            get
            {
                return orderDispatchLimitDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderDeliveryTimeFormatted
        {
            get
            {
                return orderDeliveryDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderDeliveryLimitTimeFormatted
        {
            get
            {
                return orderDeliveryLimitDateTime?.ToString("HH'h'mm") ?? "";
            }
        }
        public string orderSubtotalPriceFormatted
        {
            get
            {
                // N2 follows the current culture, with two decimals and group separators, so
                // 1234.5 shows as 1,234.50 under en-US.
                return orderSubtotalPrice.ToString("N2");
            }
        }
        public string orderDeliveryFeeFormatted
        {
            get
            {
                return orderDeliveryFee.ToString("N2");
            }
        }
        public string orderTotalPriceFormatted
        {
            get
            {
                return orderTotalPrice.ToString("N2");
            }
        }

        public string orderCreatedCssClass
        {
            get
            {
                // The creation step has no condition, so it is always active.
                return "active";
            }
        }
        public string orderPreparationCssClass
        {
            get
            {
                // Preparation has no earlier step to wait for, so when it is unset it is "next"
                // rather than "future".
                return orderPreparationDateTime == null ? "next" : "active";
            }
        }
        public string orderDispatchCssClass
        {
            get
            {
                // An unset dispatch is "next" once preparation is set and "future" before that.
                // For example, with preparation set and dispatch null, preparation is active,
                // dispatch is next and delivery is future.
                if (orderDispatchDateTime == null)
                    return orderPreparationDateTime == null ? "future" : "next";
                return "active";
            }
        }
        public string orderDeliveryCssClass
        {
            get
            {
                // The same rule one step later, based on the dispatch timestamp.
                if (orderDeliveryDateTime == null)
                    return orderDispatchDateTime == null ? "future" : "next";

                return "active";
            }
        }

        public static SdOrderDetailViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdOrderDetailResponse pedido)
        {
            // orderOrigin loses its spaces, then the text "App/Site", then is lowercased with the
            // current culture. So "App / Site" becomes an empty string, "Phone Order" becomes
            // "phoneorder", and a null origin throws. A null delivery man is replaced by the
            // literal "Não atribuído".
            var pedidoViewModel = new SdOrderDetailViewModel()
            {
                orderId = pedido.orderId,
                orderCreatedDateTime = pedido.orderCreatedDateTime,
                orderCustomerName = pedido.orderCustomerName,
                orderCustomerEmail = pedido.orderCustomerEmail,
                orderCustomerPhone = pedido.orderCustomerPhone,
                orderOrigin = pedido.orderOrigin.Replace(" ", "").Replace("App/Site", "").ToLower(),
                orderAddress = pedido.orderAddress,
                lat = pedido.lat,
                lng = pedido.lng,
                orderDeliveryMan = pedido.orderDeliveryMan ?? "Não atribuído",
                orderDeliveryDateTime = pedido.orderDeliveryDateTime,
                orderDeliveryLimitDateTime = pedido.orderDeliveryLimitDateTime,
                orderDispatchDateTime = pedido.orderDispatchDateTime,
                orderDispatchLimitDateTime = pedido.orderDispatchLimitDateTime,
                orderPreparationDateTime = pedido.orderPreparationDateTime,
                orderPreparationLimitDateTime = pedido.orderPreparationLimitDateTime,
                orderDeliveryFee = pedido.orderDeliveryFee,
                orderSubtotalPrice = pedido.orderSubtotalPrice,
                orderTotalPrice = pedido.orderTotalPrice
            };

            return pedidoViewModel;
        }
    }
}
