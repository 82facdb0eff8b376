using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// One filter of a segment: parameter, operator and value, all kept as text.
/// </summary>
[Table("Firebird.CRMSEGMENTOCONFIG")]
public class CRMSEGMENTOCONFIG
{
    [Key]
    public int CODIGO { get; set; }

    public short CODIGOCRMSEGMENTO { get; set; }

    public string PARAMETRO { get; set; }

    public string OPERADOR { get; set; }

    public string VALOR { get; set; }
}
