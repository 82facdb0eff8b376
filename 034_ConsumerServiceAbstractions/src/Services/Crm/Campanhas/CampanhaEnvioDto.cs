/*
 * Records one send of a campaign to a customer. Unlike the link types, EnviadoEm is not nullable
 * and defaults to DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaEnvioDto
{
    public int Codigo { get; set; }
    public int CodigoCampanha { get; set; }
    public int CodigoCliente { get; set; }
    public DateTime EnviadoEm { get; set; }
}
