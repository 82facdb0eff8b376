/*
 * Holds the two NFeInfo notes of a reclassification, one outgoing and one incoming.
 */
using Consumer.Services.Fiscal.Info.Modelos;

namespace Consumer.Services.Fiscal.Info
{
    public class NotasReclassificacaoResp
    {
        public NFeInfo NotaSaidaInsumo { get; set; }
        public NFeInfo NotaEntradaProduto { get; set; }
    }
}
