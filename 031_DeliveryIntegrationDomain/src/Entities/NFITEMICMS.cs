/*
 * Holds the ICMS columns of one note item, with a navigation back to NFITEM and no column naming
 * that item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFITEMICMS")]
public class NFITEMICMS
{
    [Key]
    public long CODIGO { get; set; }

    /// <summary>
    /// N11_ORIG and N13_MODBC are the only non-nullable numbers, so every row must supply them even
    /// when the other columns stay null.
    /// </summary>
    public short N11_ORIG { get; set; }

    public string N12_CST { get; set; }

    public short N13_MODBC { get; set; }

    /// <summary>
    /// Every decimal column here is nullable. A null keeps "not given" apart from zero, so totals
    /// built from these columns must decide how to treat null.
    /// </summary>
    public decimal? N14_PREDBC { get; set; }

    public decimal? N15_VBC { get; set; }

    public decimal? N16_PICMS { get; set; }

    public decimal? N17_VICMS { get; set; }

    public decimal? N17B_PFCP { get; set; }

    public decimal? N17C_VFCP { get; set; }

    public short? N18_MODBCST { get; set; }

    public decimal? N19_PMVAST { get; set; }

    public decimal? N20_PREDBCST { get; set; }

    public decimal? N21_VBCST { get; set; }

    public decimal? N22_PICMSST { get; set; }

    public decimal? N23_VICMSST { get; set; }

    public decimal? N23B_PFCPST { get; set; }

    public decimal? N23D_VFCPST { get; set; }

    public decimal? N26_VBCSTRET { get; set; }

    public decimal? N26A_PST { get; set; }

    public decimal? N26B_VICMSSUBSTITUTO { get; set; }

    public decimal? N27_VICMSSTRET { get; set; }

    public decimal? N27A_VBCFCPSTRET { get; set; }

    public decimal? N27B_PFCPSTRET { get; set; }

    public decimal? N27D_VFCPSTRET { get; set; }

    public short? N28_MOTDESICMS { get; set; }

    public decimal? N28A_VICMSDESON { get; set; }

    /// <summary>
    /// Shares the N28 prefix with N28_MOTDESICMS above, so only the rest of each property name
    /// tells these columns apart.
    /// </summary>
    public decimal? N28_VICMSDESONDESCNF { get; set; }

    public decimal? N29_PCREDSN { get; set; }

    public decimal? N30_VCREDICMSSN { get; set; }

    public decimal? N34_PREDBCEFET { get; set; }

    public decimal? N35_VBCEFET { get; set; }

    public decimal? N36_PICMSEFET { get; set; }

    public decimal? N37_VICMSEFET { get; set; }

    public virtual NFITEM NFITEM { get; set; }
}
