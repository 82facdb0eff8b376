using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;

/// <summary>
/// Intermediary data for the invoice.
/// </summary>
public class NFeInfoIntermediador
{
    /// <summary>
    /// Null until the row is saved.
    /// </summary>
    public long? Codigo { get; set; }

    /// <param name="CNPJ">informe em formato string</param>
    [Required]
    [StringLength(14, MinimumLength = 14)]
    public string YB02_CNPJ { get; set; }

    /// <param name="idCadInt">informe em formato string</param>
    [Required]
    [StringLength(60, MinimumLength = 1)]
    public string YB03_idCadIntTran { get; set; }
}
