using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para ações pertinentes ao Delivery Hotel.
    /// </summary>
    public class DHCmdRepository
        : CmdRepositoryModel, IDHCmdRepository
    {
        /// <summary>
        /// Inicia uma nova instância de <see cref="DHCmdRepository" />.
        /// </summary>
        /// <param name="connection">Conexão com o banco de dados.</param>
        public DHCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }


        /// <summary>
        /// Retorna a primeira integração com o Delivery Hotel.
        /// </summary>
        /// <returns>Retorna a primeira integração ou null caso não tenha.</returns>
        public ProviderIdInfo SelecionarPrimeiraIntegracao()
        {
            var command = DHQuery.CreateSelecaoDeliveryCustom();
            var result = ExecutarSelectInterno(command, DHMap.MapToProviderIdInfo);

            // ExecutarSelectInterno always returns a list, so this check never passes; an empty
            // result gives null through FirstOrDefault.
            if (result == null)
                return null;

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Retorna o valor de um parâmetro.
        /// </summary>
        /// <param name="providerId">Código da integração.</param>
        /// <param name="paramName">Nome do parâmetro.</param>
        /// <returns>Retorna o valor do parâmetro.</returns>
        public string SelecionarParametroConfig(short providerId, string paramName)
        {
            var command = DHQuery.CreateSelecaoParametroConfig(providerId, paramName);
            // The parameter value is the first row found; when the parameter does not exist for
            // this providerId, the result is null.
            var result = ExecutarSelectInterno(command, DHMap.MapToString);

            if (result == null)
                return null;

            return result.FirstOrDefault();
        }
    }
}
