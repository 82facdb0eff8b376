using CALVONO.Common.Fiscal;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;

/// <summary>
/// COFINS tax data for one item.
/// </summary>
public class NFeItemCofins
{
    public long? Codigo { get; set; }

    /// <summary>
    /// Tells which base applies, percentage or amount per unit.
    /// </summary>
    public string? TipoAliquota { get; set; }

    /// <summary>
    /// Código da Situação Tributária do COFINS.
    /// </summary>
    [Required]
    [StringLength(2)]
    public string S06_CST { get; set; }

    /// <summary>
    /// Valor da BC do COFINS.
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal? S07_vBC { get; set; } = null;

    /// <summary>
    /// Alíquota do COFINS (em percentual).
    /// </summary>
    [Range(0, 100)]
    public decimal? S08_pCOFINS { get; set; } = null;

    /// <summary>
    /// Quantidade Vendida.
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal? S09_qBCProd { get; set; } = null;

    /// <summary>
    /// Alíquota do COFINS (em reais).
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal? S10_vAliqProd { get; set; } = null;

    /// <summary>
    /// Valor do COFINS.
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal? S11_vCOFINS { get; set; } = null;
}
