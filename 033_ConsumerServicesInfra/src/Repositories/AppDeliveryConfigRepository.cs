/*
 * CRUD repository for per-machine delivery configuration keyed by `MAQUINAID`. It also has queries
 * about the other machines.
 */
using System.Collections.Generic;
using System.Linq;

using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class AppDeliveryConfigRepository : EFCrudRepository<APPDELIVERYCONFIG, string, ConsumerContext>, IAppDeliveryConfigRepository
    {
        public AppDeliveryConfigRepository(ConsumerContext context) : base(context)
        {
        }

        protected override System.Linq.Expressions.Expression<System.Func<APPDELIVERYCONFIG, bool>> GetExpression(string id)
        {
            return r => r.MAQUINAID == id;
        }

        public APPDELIVERYCONFIG Selecionar(string maquinaId)
        {
            // Returns null when no row has this machine id.
            return dbSet.Where(r => r.MAQUINAID == maquinaId).FirstOrDefault();
        }

        public List<APPDELIVERYCONFIG> SelecionarOutrasMaquinasOnline(string maquinaId)
        {
            // Every "other machines" query excludes the given id and soft-deleted rows
            // (`DATADELETE` set). The lists are materialized with `ToList`.
            return dbSet.Where(r => r.MAQUINAID != maquinaId && r.ONLINE == true && r.DATADELETE == null).ToList();
        }

        public bool VerificarOutrasMaquinasOnline(string maquinaId)
        {
            // Same filter as `SelecionarOutrasMaquinasOnline`, but `Any` only checks whether a
            // match exists and loads no rows.
            return dbSet.Where(r => r.MAQUINAID != maquinaId && r.ONLINE == true && r.DATADELETE == null).Any();
        }

        public List<APPDELIVERYCONFIG> SelecionarOutrasMaquinas(string maquinaId)
        {
            return dbSet.Where(r => r.MAQUINAID != maquinaId && r.DATADELETE == null).ToList();
        }
    }
}
