
/*
 * Read shape of a segment, with its code, name and Sistema flag.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Segmentos;

public class SegmentoModel
{
    public short Codigo { get; set; }
    public string Nome { get; set; }
    public bool Sistema { get; set; }
}
