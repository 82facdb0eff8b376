
/*
 * Read shape of a send channel, with its code and name.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;

public class CanalEnvioModel
{
    public short Codigo { get; set; }
    public string Nome { get; set; }
}
