/*
 * Lists product types from the shared Db context, sorted by description. Any exception is wrapped
 * in a failed ListResponse instead of being thrown.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.Produto
{
    public class ProdutoTipoService : ServiceContext
    {
        public ProdutoTipoService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public ProdutoTipoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        /// <summary>
        /// ToList runs the query inside the try, so database errors are caught. The message joins
        /// the generic list error with the innermost exception's text.
        /// </summary>
        public ListResponse<PRODUTOTIPO> Listar()
        {
            ListResponse<PRODUTOTIPO> resp = null;

            try
            {
                resp = new ListResponse<PRODUTOTIPO>(Db.PRODUTOTIPO.OrderBy(r => r.DESCRICAO).ToList());
            }
            catch (Exception ex)
            {
                resp = new ListResponse<PRODUTOTIPO>(false, PadraoRes.ErroAoListar + " " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }
    }
}
