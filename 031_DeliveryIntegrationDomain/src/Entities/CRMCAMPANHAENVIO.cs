using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// One row per message sent to a client in a campaign. The send time is always filled.
/// </summary>
[Table("Firebird.CRMCAMPANHAENVIO")]
public class CRMCAMPANHAENVIO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCLIENTE { get; set; }

    public int CODIGOCRMCAMPANHA { get; set; }

    public DateTime ENVIADOEM { get; set; }
}
