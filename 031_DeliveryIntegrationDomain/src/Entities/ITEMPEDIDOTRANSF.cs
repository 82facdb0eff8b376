using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Record of an order item moved from the source order to the destination order.
/// </summary>
[Table("Firebird.ITEMPEDIDOTRANSF")]
public class ITEMPEDIDOTRANSF
{
    [Key]
    public int CODIGO { get; set; }

    public int CODITEMPEDIDO { get; set; }

    public int CODPEDIDOORIGEM { get; set; }

    public int CODPEDIDODESTINO { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
