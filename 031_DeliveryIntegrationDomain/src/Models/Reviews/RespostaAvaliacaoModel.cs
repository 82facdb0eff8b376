/*
 * id is a string, so the 0 and 1 values compare as "0" and "1", not as integers.
 */
namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class RespostaAvaliacaoModel
    {
        /// <summary>
        /// 0 = negativo, 1 = positivo
        /// </summary>
        public string id { get; set; }
        public string titulo { get; set; }
    }
}
