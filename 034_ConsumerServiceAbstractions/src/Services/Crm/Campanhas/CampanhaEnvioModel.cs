/*
 * Read shape of a campaign send that adds the customer's name and phone. Here EnviadoEm is
 * nullable, unlike in CampanhaEnvioDto.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaEnvioModel
{
    public int Codigo { get; set; }
    public int CodigoCampanha { get; set; }
    public int CodigoCliente { get; set; }
    public DateTime? EnviadoEm { get; set; }
    public string NomeCliente { get; set; }
    public string FoneCliente { get; set; }
}
