/*
 * Stores one campaign-customer link. EnviadoEm and ExcluidoEm are nullable, so null means that
 * time was never set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaClienteDto
{
    public int Codigo { get; set; }
    public int CodigoCampanha { get; set; }
    public int CodigoCliente { get; set; }
    public DateTime? EnviadoEm { get; set; }
    public DateTime? ExcluidoEm { get; set; }
}
