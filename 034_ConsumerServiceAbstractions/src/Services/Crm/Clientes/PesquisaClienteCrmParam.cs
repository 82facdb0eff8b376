using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.Clientes;

/// <summary>
/// Customer search by segment.
/// </summary>
public class PesquisaClienteCrmParam
{
    /// <summary>
    /// Código do segmento
    /// </summary>
    public short CodigoSegmento { get; set; }
}
