/*
 * Links one order to a NUMERO through the required CODIGOPEDIDO foreign key to PEDIDOS. NUMERO is
 * nullable, so a row may carry no number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.PEDIDOMESAS")]
public class PEDIDOMESAS
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOPEDIDO { get; set; }

    public int? NUMERO { get; set; }

    [ForeignKey("CODIGOPEDIDO")]
    public virtual PEDIDOS PEDIDOS { get; set; }
}
