/*
 * A stored campaign type: its code, a name of up to 255 characters when validated, and a Sistema
 * flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;

public class TipoCampanhaDto
{
    public short Codigo { get; set; }

    [StringLength(255)]
    public string Nome { get; set; }

    public bool Sistema { get; set; }
}
