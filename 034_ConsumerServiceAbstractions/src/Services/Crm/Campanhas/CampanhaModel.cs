/*
 * Read shape of a campaign. It has the codes, text and dates of CampanhaDto plus display names for
 * channel, type, segment and status, held as plain strings without length limits.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaModel
{
    public int Codigo { get; set; }
    public short CodigoTipoCampanha { get; set; }
    public short CodigoCanalEnvio { get; set; }
    public short CodigoStatusCampanha { get; set; }
    public short? CodigoSegmento { get; set; }
    public short? CodigoAgenda { get; set; }
    public string Nome { get; set; }
    public string Mensagem { get; set; }
    public DateTime? InicioEm { get; set; }
    public DateTime? TerminoEm { get; set; }
    public DateTime? ExcluidoEm { get; set; }
    /// <summary>
    /// Each Nome string pairs with the code field of the same subject above, and nothing in this
    /// type keeps the two in step.
    /// </summary>
    public string NomeCanalEnvio { get; set; }
    public string NomeTipoCampanha { get; set; }
    public string NomeSegmento { get; set; }
    public string NomeStatusCampanha { get; set; }
}
