/*
 * Six independent boolean flags, all false on construction. No code here keeps
 * LojaAprovouAlteracaoEndereco and LojaRejeitouAlteracaoEndereco from both being true.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class RegrasEntregaSeguraModel
    {
        public bool AlteracaoEnderecoClienteSolicitada { get; set; }
        public bool EnderecoClienteConfirmado { get; set; }
        public bool TelefoneCLienteFixo { get; set; }
        public bool TelefoneClienteValido { get; set; }
        public bool LojaAprovouAlteracaoEndereco { get; set; }
        public bool LojaRejeitouAlteracaoEndereco { get; set; }
    }
}
