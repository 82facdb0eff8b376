/*
 * Runs an ISqlCmd and turns the IDataReader results into T through mapFunc. It also lists
 * SqlStatement entries and reads a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Consumer.Abstractions.Data.Sql;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IDbCmdRepository
    {
        IEnumerable<T> GetData<T>(ISqlCmd cmd, Func<IDataReader, T> mapFunc);

        IEnumerable<DbCmd.SqlStatement> GetStatements();

        DateTime ObterDataHora();
    }
}
