/*
 * Adds a boolean status flag to the fields inherited from ErrorResponse.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class BaseResponse : ErrorResponse
    {
        public bool status { get; set; }
    }
}
