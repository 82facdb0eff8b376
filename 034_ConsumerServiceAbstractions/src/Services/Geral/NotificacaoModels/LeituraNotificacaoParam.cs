using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;

/// <summary>
/// Notification query for one station.
/// </summary>
public class LeituraNotificacaoParam : BaseParam
{
    /// <summary>
    /// Estação para a qual quer consultar
    /// </summary>
    public short CodigoEstacao { get; set; }
}
