using CALVONO.Gestor.ApiServices.Api;
using MeldaNia.ApiServices.Api;
using MeldaNia.Provider;

using Consumer.Common.Versoes;
namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Holds process-wide API clients. They are null until the matching Inicializar method runs.
    /// </summary>
    public static class ApiHelper
    {
        public static MeldaniaApi ApiMd { get; private set; }
        public static ManagerApi ApiManager { get; private set; }

        /// <summary>
        /// Inicializa a lib de api para do ManagerApi.
        /// </summary>        
        public static void InicializarManagerApiClient(ManagerApiOptions apiOptions, bool restart = false)
        {
            // Later calls without restart keep the first client and ignore the new options. Pass
            // restart to replace the client.
            if (ApiManager == null || restart)
            {
                ApiManager = new ManagerApi(apiOptions);
            }   
        }

        /// <summary>
        /// Inicializa a lib de api para do MeldaNia.
        /// </summary>        
        public static void InicializarMeldaNiaApiClient(MeldaniaApiOptions apiOptions, bool restart = false)
        {
            // Same rule as the manager client: the options only take effect on the first call or
            // when restart is true.
            if (ApiMd == null || restart)
            {
                ApiMd = new MeldaniaApi(apiOptions);
            }
        }        
    }    
}
