/*
 * Flat recipient fields: document type and number, name, address, phone, municipality, country and
 * state.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    public class DadosDestinatarioViewModel
    {
        public TiposDocumentoDestinatario TipoDocumentoDestinatario { get; set; }
        public string NumeroDocumentoDestinatario { get; set; }
        public string Nome { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Fone { get; set; }
        /// <summary>
        /// Municipality and country codes are nullable, so either can be left unset while the name
        /// fields stay as text.
        /// </summary>
        public int? CodigoMunicipio { get; set; }
        public int? CodigoPais { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
    }
}
