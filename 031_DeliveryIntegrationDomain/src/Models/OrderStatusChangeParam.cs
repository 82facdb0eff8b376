/*
 * Request to change an order's status, with a justification, a code, local order and user ids, and
 * a machine.
 */
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Domain.Models
{
    public class OrderStatusChangeParam
    {
        public OrderStatusChangeParam() {}
        /// <summary>
        /// Chains to the empty constructor, then sets Status; Code and Machine stay null.
        /// </summary>
        public OrderStatusChangeParam(StatusOrderIntegration status) 
            : this()
        {
            Status = status;
        }

        public StatusOrderIntegration Status { set; get; }
        public string Justification { get; set; }
        public string Code { get; set; } = null;
        public int? LocalOrderId { get; set; }
        public int LocalUserId { get; set; }
        public string Machine { get; set; } = null;
    }
}
