/*
 * Plain data shape for one order inside a delivery group response, listed in
 * SdGroupResponse.items, with no logic of its own. The lowercase property names are kept as they
 * stand, and the nullable times stay null when they have no value.
 */
using System;

namespace Consumer.Services.SmartDelivery.Models
{
    /// <summary>
    /// Classe de modelo da resposta da requisição de um grupo (SdGroupItemResponse)
    /// </summary>
    public class SdGroupItemResponse
    {
        public int orderId { get; set; }

        public int? sequence { get; set; }

        public string orderCustomerName { get; set; }

        public string orderOrigin { get; set; }

        public string orderDeliveryAddress { get; set; }

        public double lat { get; set; }

        public double lng { get; set; }

        /// <summary>
        /// This is the only non-nullable time, so it always carries a value, DateTime.MinValue if
        /// it is never set.
        /// </summary>
        public DateTime orderCreatedDateTime { get; set; }

        public DateTime? orderPreparationDateTime { get; set; }

        public DateTime? orderPreparationLimitDateTime { get; set; }

        public DateTime? orderDispatchDateTime { get; set; }

        public DateTime? orderDispatchLimitDateTime { get; set; }

        public DateTime? orderDeliveryDateTime { get; set; }

        public DateTime? orderDeliveryLimitDateTime { get; set; }
    }
}
