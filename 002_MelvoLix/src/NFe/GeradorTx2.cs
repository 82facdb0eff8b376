/*
 * Base for generators that hold the ConteudoEmissao they work from.
 */
namespace MelvoLix.NFe
{
    public abstract class GeradorTx2 : Gerador
    {
        public ConteudoEmissao Conteudo { get; set; }
    }
}
