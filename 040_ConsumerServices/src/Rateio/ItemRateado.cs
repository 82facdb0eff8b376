/*
 * An item after the split: its shares, null when zero, and the resulting net value.
 */
namespace Consumer.Services.Rateio
{
    using System;

    [Serializable]
    public class ItemRateado<T> : ItemRateio<T>
    {
        public decimal? ValorRateioAcrescimo { get; set; }
        public decimal? ValorRateioDesconto { get; set; }
        public decimal ValorLiquido { get; set; }
    }
}
