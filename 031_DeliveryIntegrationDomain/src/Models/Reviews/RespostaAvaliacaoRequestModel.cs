/*
 * Request body whose only member is the texto string.
 */
namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class RespostaAvaliacaoRequestModel
    {
        public string texto { get; set; }
    }
}
