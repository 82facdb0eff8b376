/*
 * Plain decimal data holder; nothing here derives ValorIva from ValorLiquido or Percentual.
 */
namespace Consumer.Services.Fiscal
{
    public class IvaCalculado
    {
        public decimal ValorLiquido { get; set; }

        public decimal Percentual { get; set; }

        public decimal ValorIva { get; set; }
    }
}
