/*
 * Stored queue message keyed by a string Id of up to 36 characters, with a required queue name, an
 * optional tag and a body of any length.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

using System;
using System.ComponentModel.DataAnnotations;

[Serializable]
public class MensagemInfo
{
    [Key]
    [StringLength(36)]
    public string Id { get; set; }

    public DateTime InseridaEm { get; set; }

    [Required]
    [StringLength(255)]
    public string Fila { get; set; }

    [StringLength(255)]
    public string? Tag { get; set; }

    public string Mensagem { get; set; }
}
