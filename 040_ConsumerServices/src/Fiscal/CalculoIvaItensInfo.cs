/*
 * Plain data holder for one settable decimal total, with no validation.
 */
namespace Consumer.Services.Fiscal
{
    public class CalculoIvaItensInfo
    {
        public decimal ValorTotal { get; set; }
    }
}
