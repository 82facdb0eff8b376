/*
 * Repository for PAGAMENTOS. It marks CODIGO 0 as the new-entity condition and lists the payments
 * of one order.
 */
using CALVONO.Common.EF.Patterns;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Data.Entity;


namespace Consumer.Services.Repositories
{
    public class PagamentoRepository : EFRepository<PAGAMENTOS>
    {
        public PagamentoRepository(DbContext context) : base(context)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            base.NewCondition = r => r.CODIGO == 0; ;
        }

        public override PAGAMENTOS CreateNew()
        {
            return base.CreateNew();
        }

        public IEnumerable<PAGAMENTOS> Listar(int codigoPedido)
        {
            // Payments with a DATADELETE value are left out. The second argument passes CODIGO as
            // the key selector to the base Search.
            return base.Search(r => r.CODIGOPEDIDO == codigoPedido && !r.DATADELETE.HasValue, r => r.CODIGO);
        }
    }

}
