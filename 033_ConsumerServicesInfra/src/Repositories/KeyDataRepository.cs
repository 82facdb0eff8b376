/*
 * Inserts KEYDATA records and removes a stored record on request, saving each change at once.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    public class KeyDataRepository : EFEntityRepository<KEYDATA, ConsumerContext>, IKeyDataRepository
    {
        public KeyDataRepository(ConsumerContext context) : base(context)
        {
        }
        public int Inserir(KEYDATA entity)
        {
            // With the Added state, the save issues an insert for this entity.
            Db.Entry(entity).State = EntityState.Added;
            return SaveChanges();
        }

        public void Limpar()
        {
            KEYDATA entidade;
            // Only one row is loaded and removed per call. An empty table makes the call do
            // nothing.
            entidade = Db.KEYDATA.FirstOrDefault();
            if (entidade != null)
            {
                Db.KEYDATA.Remove(entidade);
                // Saves through the context directly rather than through the base SaveChanges.
                Db.SaveChanges();
            }
        }
    }
}
