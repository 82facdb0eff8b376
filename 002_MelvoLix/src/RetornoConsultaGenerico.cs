/*
 * Plain holder for the selected fields of a query and its raw reply. The constructors chain, so
 * each one sets one more property.
 */
namespace MelvoLix
{
    public class RetornoConsultaGenerico
    {
        public string CamposSelecionados { get; set; }
        public string RetornoOriginal { get; set; }

        public RetornoConsultaGenerico()
        {

        }

        public RetornoConsultaGenerico(string camposSelecionados) : this()
        {
            this.CamposSelecionados = camposSelecionados;
        }

        public RetornoConsultaGenerico(string camposSelecionados, string retornoOriginal)
            : this(camposSelecionados)
        {
            this.RetornoOriginal = retornoOriginal;
        }
    }
}
