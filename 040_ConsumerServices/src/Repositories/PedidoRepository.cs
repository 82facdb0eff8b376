/*
 * Repository for PEDIDOS. It sets CODIGO 0 as the new-entity condition and selects one order by
 * its code.
 */
using CALVONO.Common.EF.Patterns;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;
using System.Linq;


namespace Consumer.Services.Repositories
{
    public class PedidoRepository : EFRepository<PEDIDOS>
    {
        public PedidoRepository(DbContext context) : base(context)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            base.NewCondition = r => r.CODIGO == 0; ;
        }

        public override PEDIDOS CreateNew()
        {
            return base.CreateNew();
        }

        public PEDIDOS Selecionar(int codigo)
        {
            // The filter runs on the base Set. FirstOrDefault returns null when no order has this
            // code.
            var query = base.Set.Where(r => r.CODIGO == codigo);
            return query.FirstOrDefault();
        }

    }
}
