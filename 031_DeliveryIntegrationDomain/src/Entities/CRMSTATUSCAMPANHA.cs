using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

/// <summary>
/// Lookup of campaign statuses referenced by CRMCAMPANHA.
/// </summary>
[Table("Firebird.CRMSTATUSCAMPANHA")]
public class CRMSTATUSCAMPANHA
{
    [Key]
    public short CODIGO { get; set; }

    public string NOME { get; set; }
}
