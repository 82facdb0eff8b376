/*
 * Three string members, used as list entries by ErrorResponseModel.
 */
namespace DeliveryIntegration.Domain.Models.Responses
{
    public class ErrorResponseDetailsModel
    {
        public string Code { get; set; }
        public string Field { get; set; }
        public string Message { get; set; }
    }
}
