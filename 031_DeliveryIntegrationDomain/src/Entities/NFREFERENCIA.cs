/*
 * Stores one referenced note key string for a fiscal note. A note may hold several, each pointing
 * back through the required CODNFINFO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFREFERENCIA")]
public class NFREFERENCIA
{
    [Key]
    public long CODIGO { get; set; }

    public long CODNFINFO { get; set; }

    public string BA02_REFNFE { get; set; }

    [ForeignKey("CODNFINFO")]
    public virtual NFINFO NFINFO { get; set; }
}
