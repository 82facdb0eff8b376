/*
 * Output of the proportional pass: the produced items plus running sums of shares and net values,
 * which Calcular compares against the totals.
 */
namespace Consumer.Services.Rateio
{
    using System.Collections.Generic;

    public class ResultadoRateio<T>
    {
        public decimal SomaRateioAcrescimo { get; set; }
        public decimal SomaRateioDesconto { get; set; }
        public decimal SomaValorLiquido { get; set; }
        public IList<ItemRateado<T>> ItensRateados { get; set; } = new List<ItemRateado<T>>();
    }
}
