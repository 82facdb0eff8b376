/*
 * Repository for CONFIGNFCE, built on EFEntityRepository, that writes back a whole modified
 * entity.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;

namespace Consumer.Services.Infra.Repositories
{
    public class ConfigNfceRepository : EFEntityRepository<CONFIGNFCE, ConsumerContext>, IConfigNfceRepository
    {
        public ConfigNfceRepository(ConsumerContext context)
            : base(context)
        {
        }

        public int Atualizar(CONFIGNFCE entity)
        {
            // Marking the entry Modified attaches a detached entity and flags all its properties
            // for update. EF throws if another instance with the same key is already tracked.
            Db.Entry(entity).State = EntityState.Modified;
            // Returns the base SaveChanges result.
            return SaveChanges();
        }
    }
}
