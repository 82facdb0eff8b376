/*
 * Manages CONNECTCONFIG data: it saves edits to a record and reads the DATABASEID value from the
 * table.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class ConnectConfigRepository : EFEntityRepository<CONNECTCONFIG, ConsumerContext>, IConnectConfigRepository
    {
        public ConnectConfigRepository(ConsumerContext context) : base(context)
        {
        }

        public int Atualizar(CONNECTCONFIG entity)
        {
            // With the Modified state, all mapped columns are written on save.
            Db.Entry(entity).State = EntityState.Modified;
            return SaveChanges();
        }

        public string SelecionarId()
        {
            string id = null;
            // Takes the first row, untracked and without ordering. An empty table leaves id null,
            // and null is what the method returns.
            var entity = dbSet.AsNoTracking().FirstOrDefault();
            if (entity != null)
                id = entity.DATABASEID;

            return id;
        }
    }
}
