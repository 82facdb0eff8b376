/*
 * Read shape of a campaign type, with its code, name and Sistema flag.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;

public class TipoCampanhaModel
{
    public short Codigo { get; set; }
    public string Nome { get; set; }
    public bool Sistema { get; set; }
}
