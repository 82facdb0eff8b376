using System;
using System.Collections.Generic;

namespace Consumer.Services.SmartDelivery.Models
{
    /// <summary>
    /// Classe de modelo da resposta da requisição de um grupo (SdGroupResponse)
    /// </summary>
    public class SdGroupResponse
    {
        /// <summary>
        /// A delivery group with its creator, delivery man and the orders it holds in items.
        /// </summary>
        public int groupId { get; set; }

        public DateTime groupCreatedAt { get; set; }

        public string groupCreatedBy { get; set; }

        public string groupDeliveryManName { get; set; }

        public string groupDeliveryManPhone { get; set; }

        public List<SdGroupItemResponse> items { get; set; }
    }
}
