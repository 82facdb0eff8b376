/*
 * Holds an id and a dataCriacao, which is DateTime.MinValue when unset.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class PedidoAvaliacaoModel
    {
        public string id { get; set; }
        public DateTime dataCriacao { get; set; }
    }
}
