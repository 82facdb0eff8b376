/*
 * Refers to its AvaliacaoModel only through the idAvaliacao string, alongside texto, dataCriacao
 * and de.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class RespostaAvaliacaoResponseModel
    {
        public string texto { get; set; }
        public DateTime dataCriacao { get; set; }
        public string idAvaliacao { get; set; }
        public string de { get; set; }
    }
}
