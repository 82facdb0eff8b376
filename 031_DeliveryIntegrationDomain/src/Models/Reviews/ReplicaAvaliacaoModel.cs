/*
 * Entry type of AvaliacaoModel.replicas, holding texto, its dataCriacao and the de string.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class ReplicaAvaliacaoModel
    {
        public string texto { get; set; }
        public DateTime dataCriacao { get; set; }
        public string de { get; set; }
    }
}
