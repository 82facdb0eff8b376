using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Queue search by tag, queues, period and expiration.
/// </summary>
public class PesquisaFilaParam
{
    public string? Tag { get; set; }

    /// <summary>
    /// Informe uma lista de tags e caso não informem nenhuma será pesquisado todas tags.
    /// </summary>
    public string[]? Filas { get; set; }
    
    /// <summary>
    /// Starts as an empty interval, so Periodo is never null by default.
    /// </summary>
    public Intervalo<DateTime?> Periodo { get; set; } = new();

    /// <summary>
    /// Filtro para mensagens expiradas ou não. Por padrão, traz apenas não expiradas.
    /// </summary>
    public TiposExpiracao Expiracao { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization.
    /// </summary>
    public PesquisaFilaParam()
    {
    }

    /// <summary>
    /// Shortcut for searching by tag.
    /// </summary>
    public PesquisaFilaParam(string? tag)
    {
        Tag = tag;
    }
}
