using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Links a CRM client to a campaign.
/// </summary>
[Table("Firebird.CRMCAMPANHACLIENTE")]
public class CRMCAMPANHACLIENTE
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCLIENTE { get; set; }

    public int CODIGOCRMCAMPANHA { get; set; }

    /// <summary>
    /// Stays null until the message has been sent to this client.
    /// </summary>
    public DateTime? ENVIADOEM { get; set; }

    public DateTime? EXCLUIDOEM { get; set; }

    /// <summary>
    /// Points to CRMCLIENTE, not to CONTATOS directly.
    /// </summary>
    [ForeignKey("CODIGOCLIENTE")]
    public virtual CRMCLIENTE CLIENTE { get; set; }

    [ForeignKey("CODIGOCRMCAMPANHA")]
    public virtual CRMCAMPANHA CRMCAMPANHA { get; set; }
}
