using DeliveryIntegration.Domain.Observability;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Settings handed to this library by the host application: identities, token source, logging
    /// and environment.
    /// </summary>
    public class ConsumerSettingsModel
    {
        public ConsumerSettingsModel() { }
        public ConsumerSettingsModel(string clientId)
        {
            // Only sets the iFood client id; the other properties keep their defaults.
            ClientIdIfood = clientId;
        }

        public string ClientIdIfood { get; set; }
        public string ClientIdGestor { get; set; }

        /// <summary>
        /// Usado para chamar APIs dessa dll que necessitam de autenticação.
        /// Essa propriedade contém um delegate que implementa a lógica que resolverá o token.
        /// Dessa forma a dll não necessita necessita conhecer os detalhes para se obter/gerar o token.
        /// </summary>
        public Func<Task<string>> GetAccessTokenCallback { get; set; }

        /// <summary>
        /// Usado para logar erros e eventos
        /// </summary>
        public IObservability Observability { get; set; }

        /// <summary>
        /// Usado para definir se está em ambiente de produção.
        /// De acordo com esse parâmetro, a aplicação roda em um ambiente ou outro.
        /// </summary>
        public bool ProductionEnvironment { get; set; } = true;
        /// <summary>
        /// Endereço da API de lojistas do iFood; vazio usa o endereço do iFood.
        /// </summary>
        public string IfoodApiUrl { get; set; }
        /// <summary>
        /// Endereço do gateway do iFood (troca e renovação do token); vazio usa o endereço do gateway.
        /// </summary>
        public string IfoodGatewayUrl { get; set; }
        /// <summary>
        /// Endereço do hub de pedidos (eventos da 99Food); vazio usa o endereço do ambiente.
        /// </summary>
        public string OrderIntegrationHubUrl { get; set; }
        /// <summary>
        /// Endereço da API aberta da 99Food; vazio usa o endereço da 99Food.
        /// </summary>
        public string DidiApiUrl { get; set; }
        /// <summary>
        /// Default product name, reported unless the host overrides it.
        /// </summary>
        public string ProductName { get; set; } = "DeliveryHub";
        /// <summary>
        /// Defaults to the version of the assembly that holds this class, not the host
        /// application's.
        /// </summary>
        public Version ProductVersion { get; set; } = Assembly.GetExecutingAssembly().GetName().Version;

    }
}
