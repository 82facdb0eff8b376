/*
 * Filters for a campaign search. TiposCampanha is null unless set, and the defaults below apply
 * only when neither a caller nor a deserializer sets the property.
 */
using Consumer.ServiceAbstractions.Services.Crm.StatusCampanha;
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;

namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class PesquisaCampanhaParam
{
    public TiposCampanha[] TiposCampanha { get; set; }

    /// <summary>
    /// Default é Ativa
    /// </summary>
    public CampanhaStatus Status { get; set; } = CampanhaStatus.Ativa;

    public bool OrdenarPorInicio { get; set; }

    /// <summary>
    /// Default é true
    /// </summary>
    public bool ValidarInicioTermino { get; set; } = true;
}
