using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.AppModels;
using Consumer.ServiceAbstractions.Services.Geral.ConfiguracaoModels;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IAppService
    {
        /// <summary>
        /// Nullable bool result for updating the app from its AppInfo.
        /// </summary>
        SingleResponse<bool?> Atualizar(AppInfo info);
    }
}
