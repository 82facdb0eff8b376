using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFITEM")]
public class NFITEM
{
    [Key]
    public long CODIGO { get; set; }

    public long CODNFINFO { get; set; }

    public int CODPRDUTODETALHE { get; set; }

    public short H02_NITEM { get; set; }

    public string I02_CPROD { get; set; }

    public int? I08_CFOP { get; set; }

    public decimal I10_QCOM { get; set; }

    public decimal I10A_VUNCOM { get; set; }

    public decimal I11_VPROD { get; set; }

    public decimal I14_QTRIB { get; set; }

    public decimal I14A_VUNTRIB { get; set; }

    public decimal? I17_VDESC { get; set; }

    public decimal? I17A_VOUTRO { get; set; }

    public short I17B_INDTOT { get; set; }

    public decimal? M02_VTOTTRIB { get; set; }

    public string V01_INFADPROD { get; set; }

    [ForeignKey("CODNFINFO")]
    public virtual NFINFO NFINFO { get; set; }

    public virtual NFITEMICMS NFITEMICMS { get; set; }

    public virtual NFITEMPIS NFITEMPIS { get; set; }

    public virtual NFITEMCOFINS NFITEMCOFINS { get; set; }
}
