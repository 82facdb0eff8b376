using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;

/// <summary>
/// Input for a new notification.
/// </summary>
[Serializable]
public class NovaNotificacaoInfo
{
    /// <summary>
    /// Tag para identificar grupo de mensagens. Ex: Informação de Contingência SEFAZ, Retorno de operação na SEFAZ.
    /// </summary>
    [StringLength(255)]
    public string? Tag { get; set; }

    /// <summary>
    /// Defaults to Info, so a notification without a type is informational.
    /// </summary>
    public byte Tipo { get; set; } = TiposNotificacao.Info;

    /// <summary>
    /// Se informado indica quando a notificação expirará (será ocultada).
    /// </summary>
    public DateTime? ExpiraEm { get; set; }

    /// <summary>
    /// Informe um endereço para exibir quando o usuário clicar sobre a notificação. Use caminho da Web ou código de uma página específica.
    /// </summary>
    [StringLength(255)]
    public string? EnderecoWeb { get; set; }

    [StringLength(255)]
    public string? Titulo { get; set; }

    public string? Mensagem { get; set; }

    /// <summary>
    /// Limited to 36 characters, like the stored field.
    /// </summary>
    [StringLength(36)]
    public string? CodigoOrigem { get; set; }

    /// <summary>
    /// Parameterless constructor for serializers; Tipo keeps its Info default.
    /// </summary>
    public NovaNotificacaoInfo()
    {
    }

    /// <summary>
    /// Sets type and tag together; the other fields stay null.
    /// </summary>
    public NovaNotificacaoInfo(byte tipo, string? tag)
    {
        Tipo = tipo;
        Tag = tag;
    }
}
