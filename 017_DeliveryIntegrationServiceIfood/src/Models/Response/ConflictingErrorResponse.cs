/*
 * Models an error body that lists conflicting resources alongside the code, message and request
 * id.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class ConflictingErrorResponse
    {
        public string code { get; set; }
        public List<string> conflictingResources { get; set; }
        public string message { get; set; }
        public string requestId { get; set; }
    }
}
