/*
 * Maps a CLIENTEORIGEM row with a required description and the CONTATOS rows that point to it; the
 * constructor starts that set empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CLIENTEORIGEM")]
public class CLIENTEORIGEM
{
    public CLIENTEORIGEM()
    {
        CONTATOS = new HashSet<CONTATOS>();
    }

    [Key]
    public int CODIGO { get; set; }

    [Required]
    [StringLength(200)]
    [Column(TypeName = "VARCHAR")]
    public string DESCRICAO { get; set; }

    /// <summary>
    /// TypeName "date" sets the column's database type, overriding the provider's default for a
    /// DateTime, just as VARCHAR does for DESCRICAO above.
    /// </summary>
    [Column(TypeName = "date")]
    public DateTime? DATADELETE { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public virtual ICollection<CONTATOS> CONTATOS { get; set; }
}
