/*
 * Request to create a queue message, with a required name of up to 255 characters, an optional tag
 * and a body of any length.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

using System;
using System.ComponentModel.DataAnnotations;

[Serializable]
public class NovaMensagemDto
{
    /// <summary>
    /// Única para acessar a mensagem por meio do serviço CynotoFileQueue.
    /// </summary>
    [Required]
    [StringLength(255)]
    public string Nome { get; set; }

    [StringLength(255)]
    public string? Tag { get; set; }

    public string? Mensagem { get; set; }

    public NovaMensagemDto()
    {
    }

    /// <summary>
    /// Leaves Mensagem null, so the body can be set afterwards.
    /// </summary>
    public NovaMensagemDto(string fila, string? tag)
    {
        Nome = fila;
        Tag = tag;
    }

    /// <summary>
    /// Sets all three fields, and the fila argument goes into Nome.
    /// </summary>
    public NovaMensagemDto(string fila, string tag, string mensagem)
    {
        Nome = fila;
        Tag = tag;
        Mensagem = mensagem;
    }
}
