using CALVONO.Common.Fiscal;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;

/// <summary>
/// Invoice line item; the field prefixes follow the electronic invoice layout.
/// </summary>
public class NFeItem
{
    /// <summary>
    /// Null until saved.
    /// </summary>
    public long? Codigo { get; set; }

    public int CodPrdutoDetalhe { get; set; }

    /// <summary>
    /// Null when the line is not linked to an order item.
    /// </summary>
    public int? CodItemPedido { get; set; }

    /// <param name="H02_nItem">numero do sequencial</param>
    public short H02_nItem { get; set; }

    /// <param name="I02_cProd">informe em formato string</param>
    [Required]
    [StringLength(60)]
    public string I02_cProd { get; set; }

    /// <param name="I04_xProd">informe em formato string</param>
    [StringLength(120)]
    public string I04_xProd { get; set; }

    /// <param name="I08_CFOP">informe em formato string</param>
    public short I08_CFOP { get; set; }

    /// <param name="I10_qCom">informe em formato double</param>
    [Required]
    [Range(0, double.MaxValue)]
    public decimal I10_qCom { get; set; }

    /// <param name="I10a_vUnCom">informe em formato double</param>
    [Required]
    [Range(0, double.MaxValue)]
    public decimal I10a_vUnCom { get; set; }

    /// <param name="I11_vProd">informe em formato double</param>
    [Required]
    [Range(0, double.MaxValue)]
    public decimal I11_vProd { get; set; }

    /// <param name="I14_qTrib">informe em formato double</param>
    [Required]
    [Range(0, double.MaxValue)]
    public decimal I14_qTrib { get; set; }

    /// <param name="I14a_vUnTrib">informe em formato double</param>
    [Required]
    [Range(0, double.MaxValue)]
    public decimal I14a_vUnTrib { get; set; }

    /// <param name="I15_vFrete">informe em formato double</param>
    [Range(0, double.MaxValue)]
    public decimal? I15_vFrete { get; set; } = null;

    /// <param name="I16_vSeg">informe em formato double</param>
    [Range(0, double.MaxValue)]
    public decimal? I16_vSeg { get; set; } = null;

    /// <param name="I17_vDesc">informe em formato double</param>
    [Range(0, double.MaxValue)]
    public decimal? I17_vDesc { get; set; } = null;

    /// <param name="I17a_vOutro">informe em formato double</param>
    [Range(0, double.MaxValue)]
    public decimal? I17a_vOutro { get; set; } = null;

    /// <param name="I17b_indTot">informe em formato numero</param>
    public short I17b_indTot { get; set; }

    /// <param name="M02_vTotTrib">informe em formato double</param>
    [Range(0, double.MaxValue)]
    public decimal? M02_vTotTrib { get; set; } = null;

    /// <param name="V01_infAdProd">informe em formato string</param>
    [StringLength(500)]
    public string V01_infAdProd { get; set; }

    /// <summary>
    /// Tax groups for the item; they are not created here.
    /// </summary>
    public NFeItemIcms Icms { get; set; }

    public NFeItemPis Pis { get; set; }

    public NFeItemCofins Cofins { get; set; }
}
