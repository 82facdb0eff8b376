/*
 * Identifies a note by group, CNPJ and key for printing, with a TiposRetornoImpressao value held
 * in Url.
 */
namespace MelvoLix.NFe
{
    public class DadosImpressaoNFe
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string ChaveNota { get; set; }
        public TiposRetornoImpressao Url { get; set; }
    }
}
