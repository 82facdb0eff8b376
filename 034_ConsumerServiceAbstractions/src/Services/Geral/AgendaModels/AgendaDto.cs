/*
 * Agenda record for exchange between services, with a required name of at most 255 characters and
 * insertion, change and deletion timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.AgendaModels;

public class AgendaDto
{
    public short Codigo { get; set; }

    [Required]
    [StringLength(255)]
    public string Nome { get; set; }

    public DateTime InseridoEm { get; set; }

    public DateTime? AlteradoEm { get; set; }

    public DateTime? ExcluidoEm { get; set; }
}
