using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Abstractions.Data.Sql;
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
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
    /// Repositório para ações com o banco de dados.
    /// </summary>
    public class DbCmdRepository
        : CmdRepositoryModel, IDbCmdRepository
    {
        /// <summary>
        /// <inheritdoc cref="CmdRepositoryModel(IDbConnection)"/>
        /// </summary>
        /// <param name="connection"><inheritdoc cref="CmdRepositoryModel(IDbConnection)" path="/param[@name='connection']"/></param>
        public DbCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }


        /// <summary>
        /// Retorna a lista de dados seguindo a lógica das funções informadas por parâmetro.
        /// </summary>
        /// <typeparam name="T">Tipo dos itens na lista.</typeparam>
        /// <param name="cmd">Comando Sql com os parâmetros.</param>
        /// <param name="mapFunc">Função para mapear os itens.</param>
        /// <returns>Retorna a lista de itens.</returns>
        public IEnumerable<T> GetData<T>(ISqlCmd cmd, Func<IDataReader, T> mapFunc)
        {
            return ExecutarSelectInterno(cmd, mapFunc);
        }


        /// <summary>
        /// Retorna todos os comandos de alteração de banco de dados.
        /// </summary>
        /// <returns>Retorna a lista de comandos.</returns>
        public IEnumerable<SqlStatement> GetStatements()
        {
            var cmdQuery = FbDbQuery.CreateSelecaoComandos();
            // A null select parameter makes the query run with no filters and no ordering, so
            // every statement is returned.
            return ExecutarSelectInterno(null, cmdQuery, DbMap.MapToSqlStatement);
        }

        /// <summary>
        /// Retorna a data e hora do banco de dados.
        /// </summary>
        /// <returns>Retorna a data e hora do banco de dados.</returns>
        public DateTime ObterDataHora()
        {
            var selecaoSql = DbQuery.CreateSelecaoDataHora();
            // With no rows, FirstOrDefault gives default(DateTime), that is DateTime.MinValue, and
            // not an error.
            var data = ExecutarSelectInterno(selecaoSql, DbMap.MapToDataHora).FirstOrDefault();
            return data;
        }
    }
}
