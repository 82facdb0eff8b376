using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;

/// <summary>
/// General log entry, tied to an origin by name and number instead of to an order.
/// </summary>
[Serializable]
public class NovoLogParam
{
    /// <summary>
    /// Origem da operação
    /// </summary>
    public string? Origem { get; set; }

    /// <summary>
    /// Número da origem da operação
    /// </summary>
    public long CodigoOrigem { get; set; }

    /// <summary>
    /// Descrição do registro.
    /// </summary>
    [Required]
    [StringLength(300)]
    public string Descricao { get; set; }

    /// <summary>
    /// Código do operador que efetuou a operação
    /// </summary>
    public int? CodigoUsuario { get; set; }

    /// <summary>
    /// Momento da operação. Se não informado será considerado o momento da solicitação.
    /// </summary>
    public DateTime? Momento { get; set; }
}
