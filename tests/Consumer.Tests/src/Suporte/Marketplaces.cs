using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using Consumer.Services;
using Consumer.Tests.Servicos;

namespace Consumer.Tests.Suporte
{
    /// <summary>
    /// O programa junto aos stand-ins dos marketplaces, do cardápio online e da autenticação (Suporte/ServicosLocais).
    /// </summary>
    internal static class Marketplaces
    {
        /// <summary>
        /// O programa como o início o junta (ServiceProxyInicializador) sobre o banco de teste configurado, com as
        /// credenciais do Consumer que o login salva.
        /// </summary>
        public static ServiceCreator Preparar(string conexao)
        {
            ServicosLocais.Iniciar();
            var settings = new DbAccessSettings { ConnectionString = conexao };
            new TpBanco(conexao).Configurar(new ServiceFactory(null, settings));
            ServiceProxyInicializador.Inicializar(null, conexao, "maquina-teste");
            var criador = new ServiceCreator(null, settings);
            Xunit.Assert.True(criador.CriarAuthService().SaveCredentials(new ConsumerAuthSettings { User = "loja", Password = "senha" }).Success);
            return criador;
        }
    }
}
