using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// CRM campaign. Its message goes out through one send channel and may target a segment.
/// </summary>
[Table("Firebird.CRMCAMPANHA")]
public class CRMCAMPANHA
{
    [Key]
    public int CODIGO { get; set; }

    public string NOME { get; set; }

    public string MENSAGEM { get; set; }

    /// <summary>
    /// The agenda and segment are optional; the channel, status and type are required.
    /// </summary>
    public short? CODIGOAGENDA { get; set; }

    public short CODIGOCANALENVIO { get; set; }

    public short? CODIGOCRMSEGMENTO { get; set; }

    public short CODIGOCRMSTATUSCAMPANHA { get; set; }

    public short CODIGOCRMTIPOCAMPANHA { get; set; }

    /// <summary>
    /// An open start or end date leaves that side of the campaign period unbounded.
    /// </summary>
    public DateTime? INICIOEM { get; set; }

    public DateTime? TERMINOEM { get; set; }

    /// <summary>
    /// Filled on soft delete; the row is kept.
    /// </summary>
    public DateTime? EXCLUIDOEM { get; set; }

    [ForeignKey("CODIGOCANALENVIO")]
    public virtual CANALENVIO CANALENVIO { get; set; }

    [ForeignKey("CODIGOCRMSEGMENTO")]
    public virtual CRMSEGMENTO CRMSEGMENTO { get; set; }

    [ForeignKey("CODIGOCRMSTATUSCAMPANHA")]
    public virtual CRMSTATUSCAMPANHA CRMSTATUSCAMPANHA { get; set; }

    [ForeignKey("CODIGOCRMTIPOCAMPANHA")]
    public virtual CRMTIPOCAMPANHA CRMTIPOCAMPANHA { get; set; }
}
