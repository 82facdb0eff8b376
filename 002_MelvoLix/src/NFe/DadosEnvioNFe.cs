/*
 * Pairs a group and CNPJ with the ConteudoTx2 payload to send.
 */
namespace MelvoLix.NFe
{
    public class DadosEnvioNFe
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string ConteudoTx2 { get; set; }
    }
}
