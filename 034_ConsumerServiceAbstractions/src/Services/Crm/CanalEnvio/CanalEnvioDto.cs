/*
 * A stored send channel: a short code and a name limited to 255 characters when validated.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;

public class CanalEnvioDto
{
    public short Codigo { get; set; }

    [StringLength(255)]
    public string Nome { get; set; }
}
