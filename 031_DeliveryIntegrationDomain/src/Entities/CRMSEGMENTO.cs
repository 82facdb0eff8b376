using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Customer segment. Its filters are the CRMSEGMENTOCONFIG rows.
/// </summary>
[Table("Firebird.CRMSEGMENTO")]
public class CRMSEGMENTO
{
    [Key]
    public short CODIGO { get; set; }

    public string NOME { get; set; }

    public string SISTEMA { get; set; }

    /// <summary>
    /// Filled on soft delete.
    /// </summary>
    public DateTime? EXCLUIDOEM { get; set; }
}
