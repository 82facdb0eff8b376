/*
 * Reads the system configuration and updates its product-import setting. Each method builds its
 * command with ConfigQuery and runs it on the connection given to the constructor.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    public class ConfigCmdRepository
        : CmdRepositoryModel, IConfigCmdRepository
    {
        public ConfigCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        public SistemaConfig Selecionar()
        {
            var sqlCmd = ConfigQuery.CreateSelecao();
            IList<SistemaConfig> list =
                ExecutarSelectInterno(sqlCmd, ConfigMap.MapToSistemaConfig);

            // Yields the first mapped row, or null when the query returns none; any further rows
            // are ignored.
            SistemaConfig result = null;
            if (list.Count > 0)
            {
                result = list.FirstOrDefault();
            }
            return result;
        }

        public int? ImportarProdutos(bool valor)
        {
            // The bool goes to the query builder as is, and the nullable int from
            // ExecutarUpdateInterno is returned unchanged.
            var sqlCmd = ConfigQuery.CreateUpdateImportarProduto(valor);
            return ExecutarUpdateInterno(sqlCmd);
        }
    }
}
