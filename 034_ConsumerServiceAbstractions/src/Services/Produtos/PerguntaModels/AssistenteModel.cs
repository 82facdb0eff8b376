namespace Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels
{
    /// <summary>
    /// Links a record code to a product-detail code and a question code through three integers.
    /// </summary>
    public class AssistenteModel
    {
        public int Codigo { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public int CodigoPergunta { get; set; }
    }
}
