/*
 * Plain data holder pairing a product detail code with a product name, a type and an origin
 * product name.
 */
namespace Consumer.Services.Estoque
{
    public class ItemSemEstoque
    {
        public int CodigoProdutoDetalhe { get; set; }
        public string NomeProduto { get; set; }        
        public string TipoProduto { get; set; }        
        public string NomeProdutoOrigem { get; set; }

    }   
}
