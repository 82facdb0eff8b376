using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    /// <summary>
    /// A question in the review; tipo holds one of the codes listed below.
    /// </summary>
    public class PerguntaAvaliacaoModel
    {
        public string id { get; set; }
        /// <summary>
        /// PRODUCT | FULFILLMENT | PRODUCT_QUALITY | QUALITY_PROBLEM
        /// </summary>
        public string tipo { get; set; }
        public string titulo { get; set; }
        /// <summary>
        /// 0 = negativa, 1 = positiva
        /// (respostas padrões do iFood sobre uma pergunta)
        /// </summary>
        public List<RespostaAvaliacaoModel> respostas { get; set; }
    }
}
