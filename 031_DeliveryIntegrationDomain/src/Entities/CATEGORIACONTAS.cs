/*
 * Maps a CATEGORIACONTAS row keyed by CODIGO. It refers to rows of its own type through the single
 * CATEGORIACONTAS2 reference and the CATEGORIACONTAS1 collection, and parents CONTASPAGAR and
 * PAGAMENTOS rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CATEGORIACONTAS")]
public class CATEGORIACONTAS
{
    public CATEGORIACONTAS()
    {
        CATEGORIACONTAS1 = new HashSet<CATEGORIACONTAS>();
        CONTASPAGAR = new HashSet<CONTASPAGAR>();
        PAGAMENTOS = new HashSet<PAGAMENTOS>();
    }

    [Key]
    public int CODIGO { get; set; }

    [Required]
    [StringLength(50)]
    public string DESCRICAO { get; set; }

    /// <summary>
    /// CODIGOPAI is nullable, so a row can be saved without it.
    /// </summary>
    public int? CODIGOPAI { get; set; }

    [Required]
    [StringLength(1)]
    public string TIPO { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public short? CODIGOGRUPODRE { get; set; }

    public virtual ICollection<CATEGORIACONTAS> CATEGORIACONTAS1 { get; set; }

    public virtual CATEGORIACONTAS CATEGORIACONTAS2 { get; set; }

    public virtual ICollection<CONTASPAGAR> CONTASPAGAR { get; set; }

    public virtual ICollection<PAGAMENTOS> PAGAMENTOS { get; set; }

    public virtual GRUPODRE GRUPODRE { get; set; }

    /// <summary>
    /// Unlike the other entities, this one has no DATAINSERT, DATAUPDATE or DATADELETE, and
    /// EXCLUIDAEM is its only date.
    /// </summary>
    public DateTime? EXCLUIDAEM { get; set; }
}
