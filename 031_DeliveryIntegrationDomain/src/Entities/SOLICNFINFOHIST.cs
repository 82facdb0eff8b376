/*
 * Stores one MENSAGEM with its INSERIDOEM for a SOLICNFINFO row. The row is referenced by the
 * required CODSOLICNFINFO, with no navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.SOLICNFINFOHIST")]
public class SOLICNFINFOHIST
{
    [Key]
    public long CODIGO { get; set; }

    public long CODSOLICNFINFO { get; set; }

    public string MENSAGEM { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
