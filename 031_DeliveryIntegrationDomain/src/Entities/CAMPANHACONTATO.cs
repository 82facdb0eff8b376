/*
 * Maps the pairing of one CAMPANHA with one CONTATOS through two non-null codes. It carries a
 * SALDOATUAL decimal and parents the CAMPANHAEXTRATO rows that refer back by
 * CODIGOCAMPANHACONTATO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAMPANHACONTATO")]
public class CAMPANHACONTATO
{
    public CAMPANHACONTATO()
    {
        CAMPANHAEXTRATO = new HashSet<CAMPANHAEXTRATO>();
    }

    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCAMPANHA { get; set; }

    public int CODIGOCONTATO { get; set; }

    /// <summary>
    /// SALDOATUAL is a stored value; nothing in this class recalculates it from the CAMPANHAEXTRATO
    /// rows.
    /// </summary>
    public decimal SALDOATUAL { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public virtual CAMPANHA CAMPANHA { get; set; }

    public virtual CONTATOS CONTATOS { get; set; }

    public virtual ICollection<CAMPANHAEXTRATO> CAMPANHAEXTRATO { get; set; }
}
