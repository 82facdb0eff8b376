/*
 * Maps service group items to a view model for orders in production. It copies seven fields and
 * adds three string properties that format the dates for display. ConvertFromList applies
 * ConvertFrom to each item in order and returns a new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdInProductionItemViewModel
    {
        public int orderId { get; set; }
        public int? sequence { get; set; }
        public string orderCustomerName { get; set; }
        public string orderOrigin { get; set; }
        public DateTime orderCreatedDateTime { get; set; }
        public DateTime? orderPreparationDateTime { get; set; }
        public DateTime? orderPreparationLimitDateTime { get; set; }
        /// <summary>
        /// The custom format "dd/MM HH:mm" leaves out the year. The '/' and ':' are replaced by the
        /// current culture's date and time separators, so 5 March at 14:07 shows as 05/03 14:07
        /// under a culture that uses those separators.
        /// </summary>
        public string orderCreatedDateTimeFormatted
        {
            get
            {
                return orderCreatedDateTime.ToString("dd/MM HH:mm");
            }
        }
        /// <summary>
        /// A null preparation time gives an empty string rather than null. The same holds for the
        /// limit time below.
        /// </summary>
        public string orderPreparationDateTimeFormatted
        {
            get
            {
                return orderPreparationDateTime?.ToString("dd/MM HH:mm") ?? "";
            }
        }
        public string orderPreparationDateTimeLimitFormatted
        {
            get
            {
                return orderPreparationLimitDateTime?.ToString("dd/MM HH:mm") ?? "";
            }
        }
        public static SdInProductionItemViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdGroupItemResponse itemGroup)
        {
            var itemPedido = new SdInProductionItemViewModel()
            {
                orderId = itemGroup.orderId,
                sequence = itemGroup.sequence,
                orderCreatedDateTime = itemGroup.orderCreatedDateTime,
                orderCustomerName = itemGroup.orderCustomerName,
                orderOrigin = itemGroup.orderOrigin,
                orderPreparationDateTime = itemGroup.orderPreparationDateTime,
                orderPreparationLimitDateTime = itemGroup.orderPreparationLimitDateTime
            };

            return itemPedido;
        }
        /// <summary>
        /// Goes through the sequence once without copying it first. A null argument throws, and an
        /// empty one returns an empty list.
        /// </summary>
        public static List<SdInProductionItemViewModel> ConvertFromList(IEnumerable<global::Consumer.Services.SmartDelivery.Models.SdGroupItemResponse> groupItems)
        {
            var lista = new List<SdInProductionItemViewModel>();
            foreach (var itemGroup in groupItems)
            {
                lista.Add(ConvertFrom(itemGroup));
            }
            return lista;
        }
    }
}
