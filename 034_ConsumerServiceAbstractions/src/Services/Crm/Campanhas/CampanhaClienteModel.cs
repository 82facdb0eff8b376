/*
 * Has the same campaign-customer link fields as CampanhaClienteDto, plus the customer's name and
 * phone as plain strings with no length limit.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaClienteModel
{
    public int Codigo { get; set; }
    public int CodigoCampanha { get; set; }
    public int CodigoCliente { get; set; }
    public DateTime? EnviadoEm { get; set; }
    public DateTime? ExcluidoEm { get; set; }
    public string NomeCliente { get; set; }
    public string FoneCliente { get; set; }
}
