/*
 * Maps a stored order cancellation to and from a handshake view through two implicit conversions,
 * so either type can be assigned where the other is expected.
 */
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using System;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakeModel
    {
        /// <summary>
        /// This reads ORDERINTEGRATION.ORIGINALID, so the cancellation's ORDERINTEGRATION must be
        /// loaded; if it is null, this throws NullReferenceException. OrderIntegration on the new
        /// model is left unset.
        /// </summary>
        public static implicit operator HandshakeModel(OrderIntegrationCancellation orderIntegrationCancellation)
        {
            return new HandshakeModel
            {
                OrderNumber = orderIntegrationCancellation.ORDERINTEGRATION.ORIGINALID,
                Id = orderIntegrationCancellation.ID,
                OrderId = orderIntegrationCancellation.ORDERINTEGRATIONID,
                RequestedBy = orderIntegrationCancellation.REQUESTEDBY,
                LastStatus = orderIntegrationCancellation.LASTSTATUS,
                Details = orderIntegrationCancellation.DETAILS,
                InserteDat = orderIntegrationCancellation.INSERTEDAT,
                UpdateDat = orderIntegrationCancellation.UPDATEDAT,
                DeleteDat = orderIntegrationCancellation.DELETEDAT
            };
        }
        /// <summary>
        /// OrderNumber has no matching field and is dropped, and the entity's ORDERINTEGRATION
        /// stays unset. A round trip keeps only the ids, actor, status, details and timestamps.
        /// </summary>
        public static implicit operator OrderIntegrationCancellation(HandshakeModel handshakeModel)
        {
            return new OrderIntegrationCancellation
            {
                ID = handshakeModel.Id,
                ORDERINTEGRATIONID = handshakeModel.OrderId,
                REQUESTEDBY = handshakeModel.RequestedBy,
                LASTSTATUS = handshakeModel.LastStatus,
                DETAILS = handshakeModel.Details,
                INSERTEDAT = handshakeModel.InserteDat,
                UPDATEDAT = handshakeModel.UpdateDat,
                DELETEDAT = handshakeModel.DeleteDat,
            };
        }

        /// <summary>
        /// Only the conversion from the entity fills OrderNumber, taking the linked integration's
        /// ORIGINALID.
        /// </summary>
        public string OrderNumber { get; set; }
        public int Id { get; set; }
        public int OrderId { get; set; }
        public virtual OrderIntegration OrderIntegration { get; set; }

        public OrderIntegrationActors RequestedBy { get; set; }
        public CancellationOrderIntegrationStatus LastStatus { get; set; }
        public string Details { get; set; }
        /// <summary>
        /// InserteDat always holds a value, while UpdateDat and DeleteDat stay null until set. Both
        /// conversions copy all three unchanged.
        /// </summary>
        public DateTime InserteDat { get; set; }
        public DateTime? UpdateDat { get; set; }
        public DateTime? DeleteDat { get; set; }
    }
}
