/*
 * Inherits error from ErrorResponse, so one payload type can carry these fields or an error. The
 * nullable members stay null when their values are absent.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System;

namespace DeliveryIntegration.Domain.Models
{
    public class RastreamentoPedidoResponseModel : ErrorResponse
    {
        public string tempoEstimadoEntrega { get; set; }
        public DateTime? entregaEstimada { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public int? tempoEstimadoColeta { get; set; }
        public string dataRastreio { get; set; }
    }
}
