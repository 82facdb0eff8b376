using System;
using System.Threading.Tasks;
using CALVONO.Gestor.ApiServices.Api;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.Services.PedidoOnline;
using DeliveryIntegration.Data.Repositories;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service;
using MeldaNia.ApiServices.Api;

namespace Consumer.Services
{
    /// <summary>
    /// O que o aplicativo hospedeiro informa no início para os pedidos online: os callbacks do ServiceProxy
    /// (configurações, fábricas do DeliveryHub sobre o banco do Consumer) e os clientes de API do ApiHelper.
    /// O token das APIs é o da autenticação do Consumer (AuthService, com as credenciais salvas no banco).
    /// </summary>
    public static class ServiceProxyInicializador
    {
        /// <param name="logger">Logger dos serviços</param>
        /// <param name="conexao">String de conexão do banco do Consumer</param>
        /// <param name="identificadorMaquina">Identificação da máquina (APPDELIVERYCONFIG e confirmação dos pedidos)</param>
        public static void Inicializar(ILogger logger, string conexao, string identificadorMaquina)
        {
            Func<Task<string>> obterToken = async () =>
            {
                var resposta = await new ServiceCreator(logger, new DbAccessSettings { ConnectionString = conexao }).CriarAuthService().GetRefreshedAccessTokenAsync();
                return resposta.Model;
            };

            ServiceProxy.CriarOnlineSettingsCallback = () => new PedidoOnlineSettings
            {
                Conexao = conexao,
                Logger = logger,
                SerialHDeCPUeMAC = identificadorMaquina,
                ObterIdentificadorCompletoMaquina = identificadorMaquina,
                GetAccessTokenCallback = obterToken
            };
            ServiceProxy.CriarDHRepositoryFactoryCallback = cs => new DHRepositoryFactory(cs);
            ServiceProxy.CriarDHServiceFactoryCallback = (log, cs, param) =>
            {
                var fabrica = new DHServiceFactory(log, ServiceProxy.CriarDHRepositoryFactoryCallback(cs), param);
                fabrica.Initialize();
                return fabrica;
            };
            ServiceProxy.CriarDHDataFactoryCallback = (log, cs) => ServiceProxy.CriarDHServiceFactoryCallback(log, cs, new FactoryParam());

            ApiHelper.InicializarMeldaNiaApiClient(new MeldaniaApiOptions { GetAccessTokenCallback = obterToken }, true);
            ApiHelper.InicializarManagerApiClient(new ManagerApiOptions { GetAccessTokenCallback = obterToken }, true);
        }
    }
}
