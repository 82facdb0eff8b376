using System.Collections.Generic;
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
    }
}
