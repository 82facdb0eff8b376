/*
 * Identifies a note by group, CNPJ and key for a resolve request.
 */
namespace MelvoLix.NFe
{
    public class DadosResolucaoNFe
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string ChaveNota { get; set; }
    }
}
