/*
 * Pairs an integer code with a name for one category entry.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos.CategoriaModels
{
    public class CategoriaViewModel
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
