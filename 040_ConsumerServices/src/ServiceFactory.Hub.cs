using Consumer.Services.V20;

namespace Consumer.Services
{
    public partial class ServiceFactory
    {
        #region [ Métodos ]

        /// <summary>
        /// Cria um serviço hub: cada método do hub abre as próprias opções a partir de DbSettings.
        /// </summary>
        private T CreateHubServiceInternal<T>() where T : HubService, new()
        {
            return new T
            {
                Factory = this,
                Logger = this.Logger,
                DbSettings = this.DbSettings
            };
        }

        #endregion
    }
}
