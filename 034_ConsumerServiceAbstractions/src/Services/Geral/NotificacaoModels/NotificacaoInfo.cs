using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;

/// <summary>
/// Stored notification, keyed by Codigo.
/// </summary>
[Serializable]
public class NotificacaoInfo
{
    [Key]
    public int Codigo { get; set; }

    public DateTime InseridaEm { get; set; }

    [StringLength(255)]
    public string? Tag { get; set; }

    /// <summary>
    /// Stored as short, while new notifications use byte values from TiposNotificacao.
    /// </summary>
    public short Tipo { get; set; }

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
    /// 36 characters is the length of a GUID string.
    /// </summary>
    [StringLength(36)]
    public string? CodigoOrigem { get; set; }
}
