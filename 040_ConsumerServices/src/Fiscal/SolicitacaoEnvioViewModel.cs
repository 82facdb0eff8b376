/*
 * Identifies a send request by code, note number and series, with optional order and note-info
 * codes.
 */
namespace Consumer.Services.Fiscal
{
    public class SolicitacaoEnvioViewModel
    {
        public long Codigo { get; set; }
        public int CodNF { get; set; }
        public int Serie { get; set; }
        public int? CodigoPedido { get; set; }
        public long? CodNFInfo { get; set; }
    }
}
