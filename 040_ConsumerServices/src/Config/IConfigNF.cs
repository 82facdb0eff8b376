/*
 * Declares settable fiscal-note configuration: two on/off flags, an optional document model and a
 * UF string.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Config
{
    public interface IConfigNF
    {
        bool Ativo { get; set; }
        bool NFeAtivo { get; set; }
        ModelosDocumentoFiscal? ModeloDocumentoFiscal { get; set; }
        string UF { get; set; }
    }
}
