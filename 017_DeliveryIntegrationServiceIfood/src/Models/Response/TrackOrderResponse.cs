/*
 * Holds tracking data on top of ErrorResponse; expected delivery, coordinates and pickup ETA are
 * nullable so missing values stay null, while deliveryEtaEnd and trackDate are plain strings.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class TrackOrderResponse : ErrorResponse
    {
        public string deliveryEtaEnd { get; set; }
        public DateTime? expectedDelivery { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public int? pickupEtaStart { get; set; }
        public string trackDate { get; set; }
    }

}
