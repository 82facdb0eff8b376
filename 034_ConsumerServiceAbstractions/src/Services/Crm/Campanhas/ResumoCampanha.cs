/*
 * Per-campaign counters: a total, a number to send and a number already sent. All three are stored
 * values, not derived ones.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class ResumoCampanha
{
    public int CodigoCampanha { get; set; }
    public int Total { get; set; }
    public int Enviar { get; set; }
    public int Enviado { get; set; }
}
