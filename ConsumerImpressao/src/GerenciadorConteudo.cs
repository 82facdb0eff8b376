namespace Consumer.Impressao
{
    /// <summary>
    /// Produces the content of a receipt: Executar starts ConteudoTexto with the receipt's
    /// settings and passes it every item.
    /// </summary>
    public class GerenciadorConteudo
    {
        readonly ICupom cupom;

        public IConteudoImpressao ConteudoTexto { get; set; }

        public GerenciadorConteudo(ICupom cupom)
        {
            this.cupom = cupom;
        }

        public void Executar()
        {
            ConteudoTexto.Inicializar(cupom.Settings);
            cupom.Renderizar(ConteudoTexto);
        }
    }
}
