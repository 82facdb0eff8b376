/*
 * Holds the recipient data of one fiscal note as mostly nullable strings and numbers, with a
 * navigation back to NFINFO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFINFODEST")]
public class NFINFODEST
{
    /// <summary>
    /// Unlike NFITEM, this class has no column naming its parent note; it carries only its own key
    /// CODIGO.
    /// </summary>
    [Key]
    public long CODIGO { get; set; }

    public int? CODCONTATO { get; set; }

    /// <summary>
    /// E02_CNPJ, E03_CPF and E03A_IDESTRANGEIRO are three separate nullable strings, and nothing in
    /// this class requires exactly one of them to be filled.
    /// </summary>
    public string E02_CNPJ { get; set; }

    public string E03_CPF { get; set; }

    public string E03A_IDESTRANGEIRO { get; set; }

    public string E04_XNOME { get; set; }

    public string E06_XLGR { get; set; }

    public string E07_NRO { get; set; }

    public string E08_XCPL { get; set; }

    public string E09_XBAIRRO { get; set; }

    public int? E10_CMUN { get; set; }

    public string E11_XMUN { get; set; }

    public string E12_UF { get; set; }

    public string E13_CEP { get; set; }

    public int? E14_CPAIS { get; set; }

    public string E15_XPAIS { get; set; }

    public string E16_FONE { get; set; }

    public short? E16A_INDIEDEST { get; set; }

    public string E17_IE { get; set; }

    public string E19_EMAIL { get; set; }

    public virtual NFINFO NFINFO { get; set; }
}
