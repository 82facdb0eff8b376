/*
 * Send request data: group, CNPJ and city, plus ConteudoTx2 text.
 */
namespace MelvoLix.NFSe
{
    public class DadosEnvio
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
        public string ConteudoTx2 { get; set; }
    }
}
