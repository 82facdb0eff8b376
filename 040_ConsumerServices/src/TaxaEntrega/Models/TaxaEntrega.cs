/*
 * Fee code and optional fee value returned as the result of a delivery-area lookup.
 */
using CALVONO.Common.Services.AreaEntrega;

namespace Consumer.Services.TaxaEntrega.Models
{
    public class TaxaEntrega : ITaxaEntrega
    {
        public int Codigo { get; set; }
        public decimal? Valor { get; set; }
    }
}
