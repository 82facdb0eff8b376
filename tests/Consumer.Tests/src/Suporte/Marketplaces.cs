using System;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using Consumer.Services;
using Consumer.Tests.Servicos;
using ServicosExternos;

namespace Consumer.Tests.Suporte
{
    /// <summary>
    /// Os stand-ins dos marketplaces, do cardápio online e da autenticação (stubs/ServicosExternos) no processo dos
    /// testes, em portas fixas de 127.0.0.1, e as variáveis que apontam o programa para eles.
    /// </summary>
    internal static class Marketplaces
    {
        public static readonly IfoodLocal Ifood = new IfoodLocal(18771);
        public static readonly NoveNoveFoodLocal NoveNoveFood = new NoveNoveFoodLocal(18772);
        public static readonly MeldaNiaLocal MeldaNia = new MeldaNiaLocal(18773);
        public static readonly AutenticacaoLocal Autenticacao = new AutenticacaoLocal(18774);

        static Marketplaces()
        {
            Environment.SetEnvironmentVariable("IFOOD_API_ADDRESS", Ifood.Endereco);
            Environment.SetEnvironmentVariable("IFOOD_GATEWAY_ADDRESS", Ifood.Endereco);
            Environment.SetEnvironmentVariable("ORDERINTEGRATIONHUB_ADDRESS", NoveNoveFood.Endereco);
            Environment.SetEnvironmentVariable("DIDI_API_ADDRESS", NoveNoveFood.Endereco);
            Environment.SetEnvironmentVariable("MELDANIA_API_ADDRESS", MeldaNia.Endereco + "/api/v1");
            Environment.SetEnvironmentVariable("MELDANIA_POLLING_ADDRESS", MeldaNia.Endereco + "/api/v1");
            Environment.SetEnvironmentVariable("MELDANIA_LOGISTICS_ADDRESS", MeldaNia.Endereco + "/api/v1");
            Environment.SetEnvironmentVariable("AUTH_API_ADDRESS", Autenticacao.Endereco + "/api/v1");
        }

        /// <summary>
        /// O programa como o início o junta (ServiceProxyInicializador) sobre o banco de teste configurado, com as
        /// credenciais do Consumer que o login salva.
        /// </summary>
        public static ServiceCreator Preparar(string conexao)
        {
            var settings = new DbAccessSettings { ConnectionString = conexao };
            new TpBanco(conexao).Configurar(new ServiceFactory(null, settings));
            ServiceProxyInicializador.Inicializar(null, conexao, "maquina-teste");
            var criador = new ServiceCreator(null, settings);
            Xunit.Assert.True(criador.CriarAuthService().SaveCredentials(new ConsumerAuthSettings { User = "loja", Password = "senha" }).Success);
            return criador;
        }
    }
}
