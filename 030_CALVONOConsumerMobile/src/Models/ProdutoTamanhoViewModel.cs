/*
 * Extends the product view model with a size code, an abbreviation and the maximum number of
 * parts. The full constructor sets these after the base fields and leaves HasWizard false.
 */
namespace CALVONO.Consumer.Mobile.Models
{
    public class ProdutoTamanhoViewModel : ProdutoViewModel
    {
        public ProdutoTamanhoViewModel() { }

        public ProdutoTamanhoViewModel(int codigo, string descricao, decimal valor, decimal qtd, int codigoTamanho, string sigla, int qtdMaximaPartes)
        : base(codigo, descricao, valor, qtd)
        {
            this.CodigoTamanho = codigoTamanho;
            this.Sigla = sigla;
            this.QtdMaximaPartes = qtdMaximaPartes;
        }

        public int CodigoTamanho { get; set; }

        public string Sigla { get; set; }

        public int QtdMaximaPartes { get; set; }

        public bool HasWizard { get; set; }
    }

}
