/*
 * Describes an app by a name of at most 100 characters, with visibility and blocked flags.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.AppModels;

public class AppInfo
{
    [StringLength(100)]
    public string Nome { get; set; }

    public bool Visivel { get; set; }

    public bool Bloqueado { get; set; }
}
