using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Same shape as PesquisaFilaParam, used as one filter in PesquisaPeriodoParam.
/// </summary>
public class FiltroTipoMensagem
{
    public string? Tag { get; set; }

    /// <summary>
    /// Informe uma lista de tags e caso não informem nenhuma será pesquisado todas tags.
    /// </summary>
    public string[]? Filas { get; set; }

    /// <summary>
    /// Starts as an empty interval, so it is never null by default.
    /// </summary>
    public Intervalo<DateTime?> Periodo { get; set; } = new();

    /// <summary>
    /// Filtro para mensagens expiradas ou não. Por padrão, traz apenas não expiradas.
    /// </summary>
    public TiposExpiracao Expiracao { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization.
    /// </summary>
    public FiltroTipoMensagem()
    {
    }

    /// <summary>
    /// Shortcut for filtering by tag.
    /// </summary>
    public FiltroTipoMensagem(string? tag)
    {
        Tag = tag;
    }
}
