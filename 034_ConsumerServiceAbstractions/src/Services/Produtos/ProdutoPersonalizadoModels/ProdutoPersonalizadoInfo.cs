/*
 * Pairs an integer code with a description as a plain data holder.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoPersonalizadoModels
{
    public class ProdutoPersonalizadoInfo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
