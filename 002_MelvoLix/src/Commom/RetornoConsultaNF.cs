/*
 * Carries a note query result: the raw text, set once by the constructor and read-only afterwards,
 * an empty-result flag, and the parsed items.
 */
namespace MelvoLix.Commom
{
    using System.Collections.Generic;

    public class RetornoConsultaNF
    {
        public string MensagemOriginal { get; private set; }

        public bool NenhumItemEncontrado { get; set; }

        public List<DadosNFViewModel> Itens { get; set; }

        public RetornoConsultaNF(string mensagemOriginal)
        {
            this.MensagemOriginal = mensagemOriginal;
        }
    }
}
