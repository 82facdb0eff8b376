/*
 * Plain data object that carries the CNPJ, access key, protocol, justification and time zone for a
 * cancellation request.
 */
namespace MelvoLix
{
    public class CancelamentoParam
    {
        public string Cnpj { get; set; }
        public string Chave { get; set; }
        public string Protocolo { get; set; }
        public string Justificativa { get; set; }
        public string FusoHorario { get; set; }
    }
}
