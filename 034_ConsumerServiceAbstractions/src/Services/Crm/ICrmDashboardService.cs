/*
 * Two dashboard reads: a single ResumoCampanhaModel for a ResumoCampanhaParam, and a list of
 * InfoConversaoData for an EnvioConversaoParam.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd;
using Consumer.ServiceAbstractions.Services.Crm.Dashboard;

namespace Consumer.ServiceAbstractions.Services.Crm
{
    public interface ICrmDashboardService
    {
        SingleResponse<ResumoCampanhaModel> ResumirPeriodo(ResumoCampanhaParam param);
        ListResponse<InfoConversaoData> ObterInfoConversaoPeriodo(EnvioConversaoParam param);
    }
}
