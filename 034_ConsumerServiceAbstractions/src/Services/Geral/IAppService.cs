/*
 * One call that takes an AppInfo and returns a nullable bool.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.AppModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IAppService
    {
        SingleResponse<bool?> Atualizar(AppInfo info);
    }
}
