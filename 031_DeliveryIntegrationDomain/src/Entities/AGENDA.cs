using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.AGENDA")]
public class AGENDA
{
    [Key]
    public short CODIGO { get; set; }

    public string NOME { get; set; }

    public DateTime? ALTERADOEM { get; set; }

    public DateTime? EXCLUIDOEM { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
