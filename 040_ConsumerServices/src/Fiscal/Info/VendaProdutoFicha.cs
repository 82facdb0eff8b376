/*
 * Data carrier pairing a product detail code with a sold quantity.
 */
namespace Consumer.Services.Fiscal.Info
{
    public class VendaProdutoFicha
    {
        public int CodigoProdutoDetalhe { get; set; }
        public decimal Quantidade { get; set; }
    }
}
