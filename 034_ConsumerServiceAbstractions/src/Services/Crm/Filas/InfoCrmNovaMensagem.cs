/*
 * Payload for a new CRM message: its send time, the phone number and a name.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Filas;

public class InfoCrmNovaMensagem
{
    public DateTime EnviadaEm { get; set; }
    public string Telefone { get; set; }
    public string Nome { get; set; }
}
