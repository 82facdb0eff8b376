namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Filters for listing queue messages; both filters allow partial matches.
/// </summary>
public class ListagemFilaParam
{
    /// <summary>
    /// Filtro para tag, pode ser usado parcialmente o nome.
    /// </summary>
    public string Tag { get; set; }

    /// <summary>
    /// Filtro para mensagem, pode ser usado parcialmente o conteúdo.
    /// </summary>
    public string Mensagem { get; set; }

    /// <summary>
    /// With no arguments, both filters are null.
    /// </summary>
    public ListagemFilaParam()
    {
    }

    /// <summary>
    /// Filters by tag only.
    /// </summary>
    public ListagemFilaParam(string? tag)
    {
        Tag = tag;
    }
}
