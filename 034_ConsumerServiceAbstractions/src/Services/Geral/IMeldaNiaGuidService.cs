/*
 * Single operation: AtualizarGuid takes an AtualizacaoParam and reports its outcome through an
 * IExecutionResponse.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.MeldaNiaGuideModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IMeldaNiaGuidService
    {
        IExecutionResponse AtualizarGuid(AtualizacaoParam param);
    }
}
