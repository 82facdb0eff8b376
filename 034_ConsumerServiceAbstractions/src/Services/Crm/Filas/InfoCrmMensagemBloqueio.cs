/*
 * Payload for a CRM message block, carrying only a phone number.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Filas;

public class InfoCrmMensagemBloqueio
{
    public string Telefone { get; set; }
}
