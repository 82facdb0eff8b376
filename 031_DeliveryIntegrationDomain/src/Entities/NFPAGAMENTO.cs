/*
 * Maps one payment of a fiscal note. A note may hold several, gathered in NFINFO.NFPAGAMENTO
 * through the CODNFINFO foreign key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFPAGAMENTO")]
public class NFPAGAMENTO
{
    [Key]
    public long CODIGO { get; set; }

    public long CODNFINFO { get; set; }

    public short YA01B_INDPAG { get; set; }

    public short YA02_TPAG { get; set; }

    public string YA02A_XPAG { get; set; }

    /// <summary>
    /// The amount is the only required decimal; every field after it is nullable and may stay
    /// empty.
    /// </summary>
    public decimal YA03_VPAG { get; set; }

    public short? YA04A_TPINTEGRA { get; set; }

    public string YA05_CNPJ { get; set; }

    public short? YA06_TBAND { get; set; }

    public string YA07_CAUT { get; set; }

    public short? WA05_CADMCSAT { get; set; }

    [ForeignKey("CODNFINFO")]
    public virtual NFINFO NFINFO { get; set; }
}
