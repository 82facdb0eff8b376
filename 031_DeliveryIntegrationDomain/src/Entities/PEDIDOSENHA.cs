/*
 * Holds a required NUMEROINICIAL and a nullable NUMEROATUAL that may be unset, plus UTILIZAR and
 * MODULOS as free strings. It has no navigations to other tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.PEDIDOSENHA")]
public class PEDIDOSENHA
{
    [Key]
    public int CODIGO { get; set; }

    public int NUMEROINICIAL { get; set; }

    public int? NUMEROATUAL { get; set; }

    public string UTILIZAR { get; set; }

    public string MODULOS { get; set; }
}
