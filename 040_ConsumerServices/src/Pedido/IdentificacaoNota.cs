/*
 * Recipient identification for a fiscal note, with document type CPF by default, a document
 * number, an ICMS deson setting and a home-delivery flag.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Pedido
{
    public class IdentificacaoNota
    {
        public TiposDocumentoDestinatario TipoDocumento { get; set; } = TiposDocumentoDestinatario.CPF;

        public string NumeroDocumento { get; set; }

        public short IcmsDesonDiminuiValorNF { get; set; }

        public bool EntregaDomicilio { get; set; }
    }
}
