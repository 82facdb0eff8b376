using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Lookup of send channels; its short key is what CRMCAMPANHA.CODIGOCANALENVIO points to.
/// </summary>
[Table("Firebird.CANALENVIO")]
public class CANALENVIO
{
    [Key]
    public short CODIGO { get; set; }

    public string NOME { get; set; }
}
