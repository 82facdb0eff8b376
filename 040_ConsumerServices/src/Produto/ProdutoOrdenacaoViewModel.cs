/*
 * Holds a product's code, name and short Ordem value, used for ordering.
 */
namespace Consumer.Services.Produto
{
    public class ProdutoOrdenacaoViewModel
    {
        public int Codigo { get; set; }

        public short Ordem { get; set; }

        public string Nome { get; set; }
    }
}
