using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Wizard option chosen for an order item.
/// </summary>
[Table("Firebird.ITEMPEDIDOWIZARDOPCAO")]
public class ITEMPEDIDOWIZARDOPCAO
{
    /// <summary>
    /// The key is the item's own code and is not generated by the database, so each item has at
    /// most one row.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int CODIGOITEMPEDIDO { get; set; }

    public int CODIGOWIZARDOPCAO { get; set; }
}
