using Consumer.Abstractions.Data.Sql;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Common.Data.Command.Sql;
using CALVONO.Common.Data.Command.Sql.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório de comandos para entidades representada por um modelo.
    /// </summary>
    public abstract class CmdRepositoryModel
        : CmdRepository
    {
        /// <summary>
        /// Inicia uma nova instância de <see cref="CmdRepositoryModel" />.
        /// </summary>
        /// <param name="connection">Conexão com o banco de dados.</param>
        public CmdRepositoryModel(IDbConnection connection)
            : base(connection)
        {
        }

        #region Métodos Privados - ExecuteSelect
        /// <summary>
        /// Executa um comando que retorna resultado.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade de retorno.</typeparam>
        /// <param name="sqlText">Comando sql.</param>
        /// <param name="sqlParams">Parâmetros do comando sql.</param>
        /// <param name="mapFunc">Função de mapeamento do dado.</param>
        /// <returns>Lista da entidade de retorno.</returns>
        private IList<T> ExecuteSelect<T>(string sqlText, IList<ISqlCmdParam> sqlParams, Func<IDataReader, T> mapFunc)
        {
            // The list is built before the try block, so when the query returns no rows the caller
            // gets an empty list and never null.
            IList<T> result = new List<T>();
            bool closeConnection = false;

            try
            {
                var cmd = Connection.CreateCommand();
                cmd.CommandText = sqlText;

                foreach (var param in sqlParams)
                {
                    IDbDataParameter cmdParam = cmd.CreateParameter();
                    cmdParam.ParameterName = param.Name;
                    cmdParam.Value = param.Value;
                    cmd.Parameters.Add(cmdParam);
                }

                // Parameters are bound before the connection is opened, so a failure while
                // building the command happens before any connection change.
                closeConnection = AbrirConexao();

                if (Connection.State != ConnectionState.Open)
                {
                    // Forces a close even when AbrirConexao reported that it did not open the
                    // connection, so a connection left in a half-open state is not handed back to
                    // the caller.
                    closeConnection = true;
                    throw new RuleValidationException("A conexão não está aberta.");
                }

                // The reader is disposed on every path; if
                // mapFunc throws, the finally block still closes the connection when this method
                // opened it.
                using var reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    var current = mapFunc(reader);
                    result.Add(current);
                }

                reader.Close();
            }
            catch (RuleValidationException error)
            {
                // Rule violations are logged as a plain message and every other exception with its
                // details; both are rethrown, so selects never swallow errors.
                Logger?.WriteError(error.Message);
                throw;
            }
            catch (Exception error)
            {
                Logger?.WriteException(error);
                throw;
            }
            finally
            {
                // The connection is closed only when this call opened it, so a connection that was
                // already open before the call stays open for the caller.
                if (closeConnection)
                    Connection.Close();

                // Only logs that the connection is still open afterwards; nothing is done to
                // change that state.
                if (Connection.State == ConnectionState.Open)
                    Logger?.WriteInfo("A conexão permaneceu aberta.");
            }

            return result;
        }
        #endregion Métodos Privados - ExecuteSelect

        #region Protegidos - ExecutarSelectInterno
        /// <summary>
        /// Executa um comando que retorna resultado.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade de retorno.</typeparam>
        /// <param name="selParam">Parâmetros para o comando sql.</param>
        /// <param name="cmdQuery">Consulta a ser complementada.</param>
        /// <param name="mapFunc">Função de mapeamento do dado.</param>
        /// <returns>Lista da entidade de retorno.</returns>
        protected IList<T> ExecutarSelectInterno<T>(ISelectParam selParam, CommandQuery cmdQuery, Func<IDataReader, T> mapFunc)
        {
            IList<string> filtros = null;
            IList<string> ordenacoes = null;
            IList<ISqlCmdParam> sqlParams = new List<ISqlCmdParam>();
            // Callers may pass null here; the direct cast then gives null, and the query is built
            // without filters, without ordering and with an empty parameter list.
            var selectParam = (CmdSelectParam)selParam;

            if (selectParam != null)
            {
                if (selectParam.Filters != null)
                {
                    // Filters are resolved against the query's aliases so that predicate column
                    // names match the tables named in cmdQuery.
                    var predicates = selectParam.Filters.CreatePredicates(cmdQuery.Aliases, null);
                    filtros = predicates.CreateFilterList();
                    // The filter text and its parameters come from the same predicate set, so
                    // their placeholders line up.
                    sqlParams = predicates.CreateParameters();
                }

                if (selectParam.Orders?.Count > 0)
                {
                    // Ordering is built only when at least one order is given; with a null or
                    // empty Orders list, ordenacoes stays null.
                    ordenacoes = SelectHelper.CreateOrderList(cmdQuery.Aliases, selectParam.Orders);
                }
            }

            var command = cmdQuery.CreateCommand(filtros, ordenacoes, selectParam);

            return ExecuteSelect(command, sqlParams, mapFunc);
        }


        /// <summary>
        /// Executa um comando que retorna resultado.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade de retorno.</typeparam>
        /// <param name="sqlCmd">Dados do comando sql vinculado ao repositório.</param>
        /// <param name="mapFunc">Função de mapeamento do dado.</param>
        /// <returns>Lista da entidade de retorno.</returns>
        protected IList<T> ExecutarSelectInterno<T>(ISqlCmd sqlCmd, Func<IDataReader, T> mapFunc)
        {
            return ExecuteSelect(sqlCmd.SqlText, sqlCmd.Parameters, mapFunc);
        }

        /// <summary>
        /// Executa um comando que retorna resultado.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade de retorno.</typeparam>
        /// <param name="sqlExec">Dados do comando sql.</param>
        /// <param name="mapFunc">Função de mapeamento do dado.</param>
        /// <returns>Lista da entidade de retorno.</returns>
        protected IList<T> ExecutarSelectInterno<T>(SqlExecData<ISqlCmdParam> sqlExec, Func<IDataReader, T> mapFunc)
        {
            return ExecuteSelect(sqlExec.Command, sqlExec.Parameters, mapFunc);
        }

        /// <summary>
        /// Executa um comando que retorna resultado.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade de retorno.</typeparam>
        /// <param name="sqlCmd">Comando sql.</param>
        /// <param name="mapFunc">Função de mapeamento do dado.</param>
        /// <returns>Lista da entidade de retorno.</returns>
        protected IList<T> ExecutarSelectInterno<T>(string sqlCmd, Func<IDataReader, T> mapFunc)
        {
            // An empty list is passed instead of null, because ExecuteSelect iterates the
            // parameters without checking for null.
            return ExecuteSelect(sqlCmd, new List<ISqlCmdParam>(), mapFunc);
        }
        #endregion Protegidos - ExecutarSelectInterno

        #region Protegidos - ExecutarUpdateInterno
        /// <summary>
        /// Executa um comando de atualização, retornando a quantidade de linhas afetadas.
        /// </summary>
        /// <typeparam name="TParam">Tipo do parâmetro.</typeparam>
        /// <param name="sqlExec">Dados do comando sql.</param>
        /// <returns>Quantidade de linhas afetadas.</returns>
        protected int? ExecutarUpdateInterno<TParam>(SqlExecData<TParam> sqlExec)
        {
            // Returns null when the connection could not be opened, and the number of affected
            // rows otherwise, so 0 means the command ran but matched no rows.
            int? result = null;
            bool closeConnection = false;

            try
            {
                var cmd = Connection.CreateCommand();
                cmd.CommandText = sqlExec.Command;

                foreach (var param in sqlExec.Parameters)
                {
                    // These parameters are added as given, with no conversion, so TParam must be a
                    // parameter type the connection's provider accepts.
                    cmd.Parameters.Add(param);
                }

                closeConnection = AbrirConexao();

                if (Connection.State != ConnectionState.Open)
                {
                    closeConnection = true;
                    throw new RuleValidationException("A conexão não está aberta.");
                }

                result = cmd.ExecuteNonQuery();
            }
            catch (RuleValidationException error)
            {
                // Only rule violations are caught and turned into a null result; any other
                // exception, such as a SQL error, still propagates after the finally block runs.
                Logger?.WriteError(error.Message);
            }
            finally
            {
                if (closeConnection)
                    Connection.Close();

                if (Connection.State == ConnectionState.Open)
                    Logger?.WriteInfo("A conexão permaneceu aberta.");
            }

            return result;
        }

        /// <summary>
        /// Executa um comando de atualização, retornando a quantidade de linhas afetadas.
        /// </summary>
        /// <param name="sqlCmd">Dados do comando sql.</param>
        /// <returns>Quantidade de linhas afetadas.</returns>
        protected int? ExecutarUpdateInterno(ISqlCmd sqlCmd)
        {
            int? result = null;
            bool closeConnection = false;

            try
            {
                var cmd = Connection.CreateCommand();
                cmd.CommandText = sqlCmd.SqlText;

                // A null or empty parameter list is accepted here and the command runs with no
                // parameters.
                if (sqlCmd.Parameters?.Any() == true)
                {
                    foreach (var param in sqlCmd.Parameters)
                    {
                        IDbDataParameter cmdParam = cmd.CreateParameter();
                        cmdParam.ParameterName = param.Name;
                        cmdParam.Value = param.Value;
                        cmd.Parameters.Add(cmdParam);
                    }
                }

                closeConnection = AbrirConexao();

                if (Connection.State != ConnectionState.Open)
                {
                    closeConnection = true;
                    throw new RuleValidationException("A conexão não está aberta.");
                }

                result = cmd.ExecuteNonQuery();
            }
            catch (RuleValidationException error)
            {
                Logger?.WriteError(error.Message);
            }
            finally
            {
                if (closeConnection)
                    Connection.Close();

                if (Connection.State == ConnectionState.Open)
                    Logger?.WriteInfo("A conexão permaneceu aberta.");
            }

            return result;
        }
        #endregion Protegidos - ExecutarUpdateInterno
    }
}
