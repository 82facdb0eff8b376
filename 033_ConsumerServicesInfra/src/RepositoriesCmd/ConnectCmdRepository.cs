using Consumer.Abstractions.Data.Sql;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConnectCmd;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para ações de conexão.
    /// </summary>
    public class ConnectCmdRepository
        : CmdRepositoryModel, IConnectCmdRepository
    {
        /// <summary>
        /// <inheritdoc cref="CmdRepositoryModel(IDbConnection)"/>
        /// </summary>
        /// <param name="connection"><inheritdoc cref="CmdRepositoryModel(IDbConnection)" path="/param[@name='connection']"/></param>
        public ConnectCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Retorna o código da integração.
        /// </summary>
        /// <returns>Retorna o código da integração.</returns>
        public string SelecionarId()
        {
            // With "as", a query object of another type gives null here and not a cast exception.
            var selecionarParam = ConnectQuery.CreateSelecaoDbID();
            var result = ExecutarSelectInterno(selecionarParam, ConnectMap.MapToDbID);
            string id = null;

            // If no row is found the method returns null; if there are several rows, only the
            // first is used.
            if (result.Count > 0)
            {
                id = result.FirstOrDefault();
            }

            return id;
        }

        /// <summary>
        /// Atribui o código da integração.
        /// </summary>
        /// <param name="identificador">Id gerado ao instalar a integração.</param>
        /// <returns>Retorna a quantidade de linhas afetadas.</returns>
        public int? AtribuirIdentificador(Guid identificador)
        {
            var cmdAtualizar = ConnectQuery.CreateAtualizacaoDbID(identificador);
            // The result is null when the connection could not be opened, and 0 when no row was
            // updated.
            return ExecutarUpdateInterno(cmdAtualizar);
        }

        /// <summary>
        /// Lista todas pendências de sincronização.
        /// </summary>
        /// <returns>Retorna as pendências de sincronização.</returns>
        public IEnumerable<PendenciaSincronizacaoInfo> ListarPendencias()
        {
            var cmdPendencias = ConnectQuery.CreateSelecaoPendencias();
            return ExecutarSelectInterno(cmdPendencias, ConnectMap.MapToPendenciaSincronizacao);
        }

        /// <summary>
        /// Inicializa a sincronização de uma tabela.
        /// </summary>
        /// <param name="tabela">Nome da tabela que vai ser sincronizada.</param>
        /// <returns>Retorna a quantidade de linhas afetadas se inicializou a sincronização, caso contrário retorna null.</returns>
        public int? InicializarSincronizacao(string tabela)
        {
            // The table name goes to the query builder, which decides how the name is placed in
            // the SQL; this method does no check on it.
            var sqlCmd = ConnectQuery.CreateMudancaZerarSincronizacao(tabela);
            // A null result means the connection was not open, so sync was not started; per the
            // summary, callers read null as "not initialized".
            return ExecutarUpdateInterno(sqlCmd);
        }
    }
}
