/*
 * One handshake event for an order. It holds the parsed dispute, the raw dispute JSON kept beside
 * it, and the settlements that answer it.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakeEventModel
    {
        public HandshakeEventModel()
        {
            // Starting with an empty list lets callers add settlements without checking for null.
            this.HandshakeSettlementModel = new List<HandshakeSettlementModel>();
        }

        public string OrderId { get; set; }
        public HandshakeDisputeModel HandshakeDisputeModel { get; set; }
        public string HandshakeDisputeModelOriginalJson { get; set; }
        public IList<HandshakeSettlementModel> HandshakeSettlementModel { get; set; }
    }
}
