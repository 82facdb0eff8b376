/*
 * Filters payments to those not soft-deleted: one overload runs in memory on any sequence, such as
 * a loaded collection, and the other builds an SQL query on the DbSet for a single order.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetPagamentoExtensions
    {
        /// <summary>
        /// Pagamentos não excluídos.
        /// </summary>
        public static IEnumerable<PAGAMENTOS> Listar(this IEnumerable<PAGAMENTOS> pagamentos)
            => pagamentos.Where(r => r.DATADELETE == null);

        /// <summary>
        /// Pagamentos não excluídos do pedido.
        /// </summary>
        public static IQueryable<PAGAMENTOS> Listar(this DbSet<PAGAMENTOS> pagamentos, int codigoPedido)
            => pagamentos.Where(r => r.CODIGOPEDIDO == codigoPedido && r.DATADELETE == null);
    }
}
