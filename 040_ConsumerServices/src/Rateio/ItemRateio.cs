/*
 * One item to split over: an identifier of type T, a name and a gross value.
 */
namespace Consumer.Services.Rateio
{
    using System;

    [Serializable]
    public class ItemRateio<T>
    {
        public T Id { get; set; }
        public string Nome { get; set; }
        public decimal ValorBruto { get; set; }
    }
}
