/*
 * Int-keyed HISTORICOBACKUP contract with a parameterless selector for one row.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IHistoricoBackupRepository : ICrudRepository<HISTORICOBACKUP, int>
    {
        HISTORICOBACKUP SelecionarUltimo();
    }
}
