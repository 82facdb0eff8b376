/*
 * Plain data holder with an integer code, optional old and new cost values, and a user code.
 */
namespace Consumer.Services.Estoque
{
    public class AlteraValorCompraModel
    {
        public int Codigo { get; set; }
        public decimal? ValorCustoAntigo { get; set; }
        public decimal? ValorCustoNovo { get; set; }
        public int CodigoUsuario { get; set; }
    }
}
