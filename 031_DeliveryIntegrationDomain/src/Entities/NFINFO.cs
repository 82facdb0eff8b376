using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFINFO")]
public class NFINFO
{
    public NFINFO()
    {
        NFITEM = new HashSet<NFITEM>();
        NFPAGAMENTO = new HashSet<NFPAGAMENTO>();
        NFREFERENCIA = new HashSet<NFREFERENCIA>();
        NFCE = new HashSet<NFCE>();
        NFE = new HashSet<NFE>();
    }

    [Key]
    public long CODIGO { get; set; }

    public int? CODPEDIDO { get; set; }

    public short CODNFTIPO { get; set; }

    public int? CODPRODUTONFRECLAS { get; set; }

    public string A02_VERSAO { get; set; }

    public short B02_CUF { get; set; }

    public int B03_CNF { get; set; }

    public string B04_NATOP { get; set; }

    public short B06_MOD { get; set; }

    public short B07_SERIE { get; set; }

    public short B11A_IDDEST { get; set; }

    public short B11_TPNF { get; set; }

    public int B12_CMUNFG { get; set; }

    public short B24_TPAMB { get; set; }

    public short B25A_INDFINAL { get; set; }

    public short B25B_INDPRES { get; set; }

    public short? B25C_INDINTERMED { get; set; }

    public short B25_FINNFE { get; set; }

    public short B26_PROCEMI { get; set; }

    public string B27_VERPROC { get; set; }

    public byte C21_CRT { get; set; }

    public decimal? W03_VBC { get; set; }

    public decimal? W04A_VICMSDESON { get; set; }

    public decimal? W04H_VFCP { get; set; }

    public decimal? W04_VICMS { get; set; }

    public decimal? W05_VBCST { get; set; }

    public decimal? W06A_VFCPST { get; set; }

    public decimal? W06B_VFCPSTRET { get; set; }

    public decimal? W06_VST { get; set; }

    public decimal W07_VPROD { get; set; }

    public decimal? W08_VFRETE { get; set; }

    public decimal? W09_VSEG { get; set; }

    public decimal? W10_VDESC { get; set; }

    public decimal? W11_VII { get; set; }

    public decimal? W12A_VIPIDEVOL { get; set; }

    public decimal? W12_VIPI { get; set; }

    public decimal? W13_VPIS { get; set; }

    public decimal? W14_VCOFINS { get; set; }

    public decimal? W15_VOUTRO { get; set; }

    public decimal? W16A_VTOTTRIB { get; set; }

    public decimal W16_VNF { get; set; }

    public string Z02_INFADFISCO { get; set; }

    public string Z03_INFCPL { get; set; }

    public DateTime INSERIDOEM { get; set; }

    public DateTime? ATUALIZADOEM { get; set; }

    public virtual NFINFODEST NFINFODEST { get; set; }

    public virtual NFINFOINTERMED NFINFOINTERMED { get; set; }

    [ForeignKey("CODNFTIPO")]
    public virtual NFTIPO NFTIPO { get; set; }

    public virtual ICollection<NFITEM> NFITEM { get; set; }

    public virtual ICollection<NFPAGAMENTO> NFPAGAMENTO { get; set; }

    public virtual ICollection<NFREFERENCIA> NFREFERENCIA { get; set; }

    public virtual ICollection<NFCE> NFCE { get; set; }

    public virtual ICollection<NFE> NFE { get; set; }
}
