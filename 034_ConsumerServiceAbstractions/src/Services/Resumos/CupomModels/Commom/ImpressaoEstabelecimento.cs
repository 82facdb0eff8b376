/*
 * Carries a receipt's business header: name, phone, tax identifiers, flags that decide whether the
 * address and CNPJ show, and an address that starts empty rather than null.
 */
namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoEstabelecimento
    {
        public string Nome { get; set; }
        public string Telefone { get; set; }
        public string Cnpj { get; set; }
        public string Ie { get; set; }
        public string EnderecoMeldaNia { get; set; }
        public bool ExibeEndereco { get; set; }
        public bool ExibeCnpj { get; set; }
        public ImpressaoEndereco Endereco { get; set; } = new ImpressaoEndereco();
    }
}
