/*
 * One parameterless call that returns only an IExecutionResponse.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IClearService
    {
        IExecutionResponse LimparBase();
    }
}
