/*
 * A payment row marked Serializable for runtime serializers. It has a nullable cash register and
 * amount, a method name, an online flag and a note.
 */
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    [Serializable()]
    public class PagamentoDto
    {
        public int Codigo { get; set; }
        public int? CodigoCaixa { get; set; }
        public string FormaPagamento { get; set; }
        public bool Online { get; set; }
        public decimal? ValorPago { get; set; }
        public string Observacao { get; set; }
    }
}
