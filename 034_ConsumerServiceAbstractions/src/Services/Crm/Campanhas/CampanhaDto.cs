/*
 * Stored fields of a campaign: short codes for type, status and channel, optional segment and
 * schedule codes, text and dates. The StringLength limits are checked only when DataAnnotations
 * validation runs; they do not trim values, and null strings pass.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaDto
{
    public int Codigo { get; set; }
    public short CodigoTipoCampanha { get; set; }
    public short CodigoStatusCampanha { get; set; }
    public short CodigoCanalEnvio { get; set; }
    public short? CodigoSegmento { get; set; }
    public short? CodigoAgenda { get; set; }

    [StringLength(255)]
    public string Nome { get; set; }

    [StringLength(500)]
    public string Mensagem { get; set; }
    public DateTime? InicioEm { get; set; }
    public DateTime? TerminoEm { get; set; }
    public DateTime? ExcluidoEm { get; set; }
}
