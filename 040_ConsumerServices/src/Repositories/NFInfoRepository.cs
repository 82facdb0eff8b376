/*
 * Repository for NFINFO rows. It sets timestamps on create and modify, and looks up one record by
 * CODIGO.
 */
using CALVONO.Common.EF.Patterns;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;


namespace Consumer.Services.Repositories
{
    public class NFInfoRepository : EFRepository<NFINFO>
    {
        public NFInfoRepository(DbContext context) : base(context)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // An NFINFO whose CODIGO is 0 matches the NewCondition kept by the base repository.
            base.NewCondition = r => r.CODIGO == 0; ;
        }

        public override NFINFO CreateNew()
        {
            var nfLocal = base.CreateNew();
            // The insert time is set when the entity is created, not when it is saved.
            nfLocal.INSERIDOEM = DateTime.Now;

            return nfLocal;
        }

        public override void Modify(NFINFO entity)
        {
            // The update time is set before the base modification runs.
            entity.ATUALIZADOEM = DateTime.Now;
            base.Modify(entity);
        }

        public NFINFO Selecionar(Int64 codigo)
        {
            // Returns null when no row has this CODIGO.
            return base.Set
                .Where(r => r.CODIGO == codigo)
                .FirstOrDefault();
        }
    }
}
