/*
 * Holds company identification filled by ConfigService.RetornarIdentificacao from the CONFIG row.
 */
namespace Consumer.Services.Config
{
    public class ConfigIdentificacaoEmpresaModel
    {
        public string RazaoSocial { get; set; }

        public string NomeFantasia { get; set; }

        public string CpfCnpj { get; set; }
    }
}
