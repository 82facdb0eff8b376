/*
 * Holds a count and a not-sent flag for customer searches. They default to zero and false.
 */
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class PesquisaClienteParam
{
    public int Quantidade { get; set; }
    public bool NaoEnviado { get; set; }
}
