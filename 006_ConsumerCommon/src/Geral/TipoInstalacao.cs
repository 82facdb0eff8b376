/*
 * A name paired with an AcoesInstalacao value; the first two constructors set Acao to Nenhuma, and
 * only the third takes it from the caller.
 */
namespace Consumer.Common.Geral
{
    public class TipoInstalacao
    {
        public string Nome { get; set; }

        public AcoesInstalacao Acao { get; set; }

        public TipoInstalacao()
        {
            this.Acao = AcoesInstalacao.Nenhuma;
        }

        public TipoInstalacao(string nome)
        {
            this.Nome = nome;
            this.Acao = AcoesInstalacao.Nenhuma;
        }

        public TipoInstalacao(string nome, AcoesInstalacao acao)
        {
            this.Nome = nome;
            this.Acao = acao;
        }
    }
}
