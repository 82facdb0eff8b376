/*
 * Saves edits to a CONFIG record through the EF entity repository base.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;

namespace Consumer.Services.Infra.Repositories
{
    public class ConfigRepository : EFEntityRepository<CONFIG, ConsumerContext>, IConfigRepository
    {
        public ConfigRepository(ConsumerContext context) : base(context)
        {
        }

        public int Atualizar(CONFIG entity)
        {
            // Setting the entry to Modified attaches a detached entity, and the save then writes
            // all of its mapped columns, not only the changed ones.
            Db.Entry(entity).State = EntityState.Modified;
            return SaveChanges();
        }
    }
}
