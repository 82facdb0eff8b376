using System;
using Consumer.CommonObjects.Logging;
using Consumer.Services.PedidoOnline;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service;

namespace Consumer.Services
{
    /// <summary>
    /// Informar callbacks para os serviços
    /// </summary>
    public static class ServiceProxy
    {
        /// <summary>
        /// Callback para acessar as configurações do Pedido Online
        /// </summary>
        public static Func<PedidoOnlineSettings> CriarOnlineSettingsCallback { get; set; }

        /// <summary>
        /// Callback para acessar a fábrica de data factory
        /// </summary>
        public static Func<ILogger, string, IDHDataFactory> CriarDHDataFactoryCallback { get; set; }

        /// <summary>
        /// Duas formas de comunicação para prestação de serviço
        /// O motivo disso é acessar a base do online por exemplo
        /// </summary>
        public static Func<ILogger, string, FactoryParam, IDHServiceFactory> CriarDHServiceFactoryCallback { get; set; }

        /// <summary>
        /// Callback para acessar a fábrica de repositórios
        /// </summary>
        public static Func<string, IDHRepositoryFactory> CriarDHRepositoryFactoryCallback { get; set; }
    }
}
