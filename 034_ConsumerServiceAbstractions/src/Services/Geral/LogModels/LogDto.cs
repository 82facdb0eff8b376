using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.LogModels;

/// <summary>
/// Para manter o registro de operações efetuadas no sistema. Armazenará apenas as operações mais 
/// significativas, com objetivo de manter um registro histórico e auxilar na identificação de problemas.
/// </summary>
[Serializable]
public class LogDto
{
    /// <summary>
    /// Identity of the log row.
    /// </summary>
    [Key]
    public int Codigo { get; set; }

    public int? CodigoPedido { get; set; }

    public int? CodigoItemPedido { get; set; }

    /// <summary>
    /// Operator who was logged in when the operation ran.
    /// </summary>
    public int CodigoUsuarioLogin { get; set; }

    /// <summary>
    /// Operator who authorized the operation.
    /// </summary>
    public int CodigoUsuarioAdmin { get; set; }

    /// <summary>
    /// Required; longer text fails validation.
    /// </summary>
    [Required]
    [StringLength(300)]
    public string Motivo { get; set; }

    /// <summary>
    /// Null when no time was recorded.
    /// </summary>
    public DateTime? DataHoraOperacao { get; set; }
}
