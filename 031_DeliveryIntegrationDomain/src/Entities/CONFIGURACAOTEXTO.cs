using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Text setting stored as a parameter/value pair without a station, unlike CONFIGESTACAO.
/// </summary>
[Table("Firebird.CONFIGURACAOTEXTO")]
public class CONFIGURACAOTEXTO
{
    [Key]
    public int CODIGO { get; set; }

    public string PARAMETRO { get; set; }

    public string VALOR { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }
}
