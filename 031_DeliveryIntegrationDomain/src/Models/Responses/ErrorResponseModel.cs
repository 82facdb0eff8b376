/*
 * Unlike ErrorResponse, these members are PascalCase, and Details is a typed list that stays null
 * when not set.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Responses
{
    public class ErrorResponseModel
    {
        public string Code { get; set; }
        public string ProductName { get; set; }        
        public string Message { get; set; }
        public string RequestId { get; set; }
        public List<ErrorResponseDetailsModel> Details { get; set; }
    }
}
