using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.AGENDADIA")]
public class AGENDADIA
{
    [Key]
    public int CODIGO { get; set; }

    public short CODIGOAGENDA { get; set; }

    public short DIASEMANA { get; set; }

    public TimeSpan HORAINICIO { get; set; }

    public TimeSpan HORAFIM { get; set; }

    public DateTime? ALTERADOEM { get; set; }

    public DateTime? EXCLUIDOEM { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
