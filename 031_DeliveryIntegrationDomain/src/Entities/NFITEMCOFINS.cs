/*
 * Holds the COFINS columns of one note item as a string code, nullable decimals and a TIPOALIQUOTA
 * string, with a navigation back to NFITEM and no column naming that item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFITEMCOFINS")]
public class NFITEMCOFINS
{
    [Key]
    public long CODIGO { get; set; }

    public string S06_CST { get; set; }

    public decimal? S07_VBC { get; set; }

    public decimal? S08_PCOFINS { get; set; }

    public decimal? S09_QBCPROD { get; set; }

    public decimal? S10_VALIQPROD { get; set; }

    public decimal? S11_VCOFINS { get; set; }

    public string TIPOALIQUOTA { get; set; }

    public virtual NFITEM NFITEM { get; set; }
}
