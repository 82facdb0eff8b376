/*
 * Converts one configuration row into a SistemaConfig holding CodigoClienteGestor and the VERSAO
 * value parsed as a Version.
 */
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using System.Data;

using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ConfigMap
    {
        public static SistemaConfig MapToSistemaConfig(IDataReader reader)
        {
            // VERSAO must read as two to four dotted numbers, e.g. "2.7.1", or Version.Parse
            // throws.
            return new SistemaConfig
            {
                CodigoClienteGestor = Helper.ToInt32OrNull(reader["CODIGOCLIENTEGESTOR"]),
                VersaoBancoDados = System.Version.Parse(reader["VERSAO"].ToString())
            };
        }
    }
}
