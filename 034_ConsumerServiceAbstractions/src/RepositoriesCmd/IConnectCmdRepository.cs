/*
 * Reads an identifier as a string, assigns one from a Guid, lists PendenciaSincronizacaoInfo
 * entries and initializes work for a table name. Both write methods return int?, so callers must
 * handle null.
 */
using System;
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IConnectCmdRepository : IRepository
    {
        string SelecionarId();

        int? AtribuirIdentificador(Guid identificador);

        IEnumerable<ConnectCmd.PendenciaSincronizacaoInfo> ListarPendencias();

        int? InicializarSincronizacao(string tabela);
    }
}
