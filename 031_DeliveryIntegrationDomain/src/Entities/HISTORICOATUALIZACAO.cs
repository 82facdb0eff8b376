using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Record of an applied update file or resource, with the time it was inserted.
/// </summary>
[Table("Firebird.HISTORICOATUALIZACAO")]
public class HISTORICOATUALIZACAO
{
    [Key]
    public int CODIGO { get; set; }

    public string NOMEARQUIVO { get; set; }

    public string NOMERECURSO { get; set; }

    public DateTime INSERIDOEM { get; set; }
}
