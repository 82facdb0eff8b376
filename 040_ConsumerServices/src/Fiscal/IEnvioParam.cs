/*
 * Declares settable parameters for sending a fiscal document: a Reenvio flag with its InfoReenvio
 * details, the document model, the emission type and a short station code.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    public interface IEnvioParam
    {
        bool Reenvio { get; set; }
        ModelosDocumentoFiscal ModeloFiscal { get; set; }
        TiposEmissaoNF TipoEmissao { get; set; }
        InfoReenvioNF InfoReenvio { get; set; }
        short CodigoEstacao { get; set; }
    }
}
