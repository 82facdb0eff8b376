using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.SOLICNFINFOHIST")]
public class SOLICNFINFOHIST
{
    [Key]
    public int CODIGO { get; set; }

    public int CODSOLICNFINFO { get; set; }

    public DateTime? MENSAGEM { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
