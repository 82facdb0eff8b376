/*
 * Two log operations: Criar builds a log from a NovoLogParam and returns an int, and Salvar takes
 * a LogDto and returns a LogDto.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface ILogService
    {
        SingleResponse<int> Criar(NovoLogParam param);
        SingleResponse<LogDto> Salvar(LogDto dto);
    }
}
