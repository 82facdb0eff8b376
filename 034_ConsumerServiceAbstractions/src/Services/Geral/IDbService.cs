using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
using System;

namespace Consumer.ServiceAbstractions.Services.Geral
{
    /// <summary>
    /// Interface para definição dos métodos para manipulação da base de dados CORE
    /// </summary>
    public interface IDbService
    {
        /// <summary>
        /// Obtém a data e hora do servidor
        /// </summary>
        SingleResponse<DateTime> ObterDataHoraServidor();

        /// <summary>
        /// Obtém a versão (mínima) na tabela do servidor
        /// </summary>
        SingleResponse<Version> ObterVersaoServidor();

        /// <summary>
        /// Returns the SQL statements read from the server.
        /// </summary>
        ListResponse<SqlStatement> ObterComandos();

        /// <summary>
        /// Returns the server mode as plain text.
        /// </summary>
        SingleResponse<string> ObterServerMode();
    }
}
