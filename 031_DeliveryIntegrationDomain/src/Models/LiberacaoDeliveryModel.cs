/*
 * Delivery quote and release data: a price breakdown, a min/max time window, distance in metres,
 * an id and the accepted payment forms.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models
{
    public class TempoDelivery
    {
        public int min { get; set; }
        public int max { get; set; }
    }

    public class FormaPagamentoEntrega
    {
        public string id { get; set; }
        public string bandeira { get; set; }
        public string responsavel { get; set; }
        public string tipoPagamento { get; set; }
        public string metodo { get; set; }
        /// <summary>
        /// Both amounts are nullable, so a payment form can omit its value or its delivery value.
        /// </summary>
        public double? valor { get; set; }
        public double? valorEntrega { get; set; }
        public int? codigoUsuario { get; set; }
        public bool online { get; set; }
    }

    public class Cotacao
    {
        public double valorBruto { get; set; }
        public double acrescimo { get; set; }
        public double desconto { get; set; }
        public double valorLiquido { get; set; }
    }

    public class LiberacaoDeliveryModel
    {
        public LiberacaoDeliveryModel()
        {
            // Starts the list empty so items can be appended to a new model without a null check;
            // deserialization or assignment can still replace it.
            formasPagamento = new List<FormaPagamentoEntrega>();
        }

        public Cotacao cotacao { get; set; }
        public TempoDelivery tempoDelivery { get; set; }
        public int distanciaEmMetros { get; set; }
        public string id { get; set; }
        public bool temPagamentoDisponivel { get; set; }
        public List<FormaPagamentoEntrega> formasPagamento { get; set; }
    }
}
