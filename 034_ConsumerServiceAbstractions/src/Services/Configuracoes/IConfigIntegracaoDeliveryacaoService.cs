/*
 * Tracks per-machine online and start-online flags, and offers calls to switch off other machines
 * or the monitor and to check whether other machines are online.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Configuracoes;

public interface IConfigIntegracaoDeliveryacaoService
{
    bool IsOnline(string maquinaId);
    bool IsIniciarOnline(string maquinaId);

    void ToggleOnline(string maquinaId, bool online);
    void ToggleIniciarOnline(string maquinaId, bool iniciar);
    void DesativarOutrasMaquinas(string maquinaId);

    IExecutionResponse DesativarMonitor(string maquinaId, bool resetarIniciarOnline);
    bool ExistemOutrasMaquinasOnline(string maquinaId);
}
