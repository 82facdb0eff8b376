/*
 * Defines one payment entry of the note, validated together with the items by
 * ConteudoEmissao.AutoValidar. It also defines a factory that builds the service environment for a
 * given environment type. Selecionar picks a base address by environment and passes it through an
 * adjustment helper. It then appends fixed suffixes to form the send, resolve, cancel, print,
 * query and mode addresses.
 */
using CALVONO.Common.Attributes;
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFe
{
    public class ConteudoEmissaoPagamento
    {
        private const string GrupoPagamento = "Pagamento";
        public bool ComCartao { get; set; } = false;

        // Bloco YA
        [Required]
        public short indPag_YA01b { get; set; }
        [Required]
        public short tPag_YA02 { get; set; }

        // YA02a
        [StringLength(60)]
        public string xPag_YA02a { get; set; }
        [Required]
        [Range(0, double.MaxValue)]
        public decimal vPag_YA03 { get; set; }
        // YA04 - Modalidade de Integração do Meio de Pagamento
        public short tpIntegra_YA04a { get; set; }
        /// <summary>
        /// Supplies an explicit ErrorMessage, so a failure reports this description instead of the
        /// attribute's default text.
        /// </summary>
        [OptionalRequired(false,14, 14, GrupoPagamento, ErrorMessage = "CNPJ_YA05 (CNPJ da Credenciadora de cartão de crédito e/ou débito)")]
        public string CNPJ_YA05 { get; set; }
        public short? tBand_YA06 { get; set; }
        [OptionalRequired(false,1,20, "Pagamento")]
        public string cAut_YA07 { get; set; }
        public short? WA05_cAdmCSat { get; set; }
    }

    public static class FactoryNFe
    {
        /// <summary>
        /// Producao and ProducaoTreinamento share one base address. For any other value the base
        /// stays empty, so each address is only its suffix; for example, UrlEnviar becomes "envia".
        /// </summary>
        public static AmbienteNFe Selecionar(CALVONO.Common.Fiscal.TiposAmbiente tipoAmbiente)
        {
            var ambienteNFe = new AmbienteNFe()
            {
                TipoAmbiente = tipoAmbiente
            };

            string urlFixa = string.Empty;

            switch (tipoAmbiente)
            {
                case CALVONO.Common.Fiscal.TiposAmbiente.Homologacao:
                    urlFixa = EnderecoManagerSaaS.Ajustar("https://managersaashom.tecnospeed.com.br:7071/ManagerAPIWeb/nfe/");
                    break;
                case CALVONO.Common.Fiscal.TiposAmbiente.Producao:
                case CALVONO.Common.Fiscal.TiposAmbiente.ProducaoTreinamento:
                    urlFixa = EnderecoManagerSaaS.Ajustar("https://managersaas.tecnospeed.com.br:8081/ManagerAPIWeb/nfe/");
                    break;
                default:
                    break;
            }

            ambienteNFe.UrlEnviar = urlFixa + "envia";
            ambienteNFe.UrlResolver = urlFixa + "resolve";
            ambienteNFe.UrlCancelar = urlFixa + "cancela";
            ambienteNFe.UrlImprimir = urlFixa + "imprime";
            ambienteNFe.UrlConsultar = urlFixa + "consulta";
            ambienteNFe.UrlModo = urlFixa + "modo";

            return ambienteNFe;
        }
    }
}
