/*
 * Holds the PIS columns of one note item as a string code, nullable decimals and a TIPOALIQUOTA
 * string, with a navigation back to NFITEM and no column naming that item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFITEMPIS")]
public class NFITEMPIS
{
    [Key]
    public long CODIGO { get; set; }

    public string Q06_CST { get; set; }

    public decimal? Q07_VBC { get; set; }

    public decimal? Q08_PPIS { get; set; }

    public decimal? Q09_VPIS { get; set; }

    public decimal? Q10_QBCPROD { get; set; }

    public decimal? Q11_VALIQPROD { get; set; }

    public string TIPOALIQUOTA { get; set; }

    public virtual NFITEM NFITEM { get; set; }
}
