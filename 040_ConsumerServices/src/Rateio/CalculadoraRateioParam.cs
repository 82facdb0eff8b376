/*
 * Holds the input of one split: totals, the per-item minimum (0.01 unless set), the items and an
 * item-logging flag. Validar requires ValorFinal to equal base + tip + surcharge − discount −
 * Deson.
 */
namespace Consumer.Services.Rateio
{
    using System.Collections.Generic;

    public class CalculadoraRateioParam<T>
    {
        public decimal ValorBase { get; set; }
        public decimal ValorGorjetaItem { get; set; }
        public decimal? ValorAcrescimo { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal ValorMinimoItem { get; set; } = 0.01M;
        public decimal? ValorDescontoIcmsDeson { get; set; }
        public decimal ValorFinal { get; set; }
        public IList<ItemRateio<T>> Itens { get; set; }
        public bool ExibirItens { get; set; }
    }
}
