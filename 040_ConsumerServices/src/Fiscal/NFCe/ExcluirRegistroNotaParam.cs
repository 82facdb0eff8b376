/*
 * Holds the justification and user for deleting a note record.
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public class ExcluirRegistroNotaParam
    {
        public string Justificativa { get; set; }
        public string Usuario { get; set; }
    }
}
