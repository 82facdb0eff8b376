/*
 * Holds a note code and series.
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public class ResolucaoParam
    {
        public int CodNF { get; set; }
        public int Serie { get; set; }
    }
}
