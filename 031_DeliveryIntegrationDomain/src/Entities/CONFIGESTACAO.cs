using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Per-station setting, found by station, group and parameter. The value is always stored as text.
/// </summary>
[Table("Firebird.CONFIGESTACAO")]
public class CONFIGESTACAO
{
    [Key]
    public int CODIGO { get; set; }

    public short CODIGOESTACAO { get; set; }

    public string GRUPO { get; set; }

    public string PARAMETRO { get; set; }

    public string VALOR { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }
}
