/*
 * Adds up how many linked products and linked complements a set of product detail codes have, and
 * returns the total in a SingleResponse. Errors are logged and returned as a failed response
 * instead of being thrown.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Utils.Extensions.Logging;
using System.Runtime.CompilerServices;
using System.Data.Entity;

namespace Consumer.Services.Pedido
{
    public class MeldaNiaService : ServiceContext
    {
        public MeldaNiaService() : base() { }
        public MeldaNiaService(Consumer.CommonObjects.Logging.ILogger logger, string connectionString) : base(logger, connectionString) { }
        public MeldaNiaService(Consumer.CommonObjects.Logging.ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context) : base(logger, context) { }
        public override void Inicializar()
        {

        }

        /// <summary>
        /// Sums both link collections over every matching detail. For example, two details with 3+1
        /// and 0+2 links give 6. Codes with no matching row add nothing, and an empty list gives 0.
        /// </summary>
        public SingleResponse<int> Testar(List<int> codigos)
        {
            SingleResponse<int> retorno;
            try
            {
                // Sends the SQL that this context generates to the console, and this stays in
                // effect on the context after the call returns.
                this.Db.Database.Log = Console.Write;

                var produtoDetalhes = this.Db.PRODUTODETALHE.Where(r => codigos.Contains(r.CODIGO)).ToList();

                int qtd;
                int resultado = 0;

                foreach (var produtoDetalhe in produtoDetalhes)
                {
                    qtd = produtoDetalhe.PRODUTODETALHECOMPLEMENTOS_ProdVinculados.Count();

                    resultado += qtd;

                    qtd = produtoDetalhe.PRODUTODETALHECOMPLEMENTOS_ComplVinculados.Count();

                    resultado += qtd;
                }

                retorno = new SingleResponse<int>(resultado);
            }
            catch (Exception exc)
            {
                // Logs only when a logger was supplied; the failure is still returned either way.
                this.Logger?.WriteException(exc);

                retorno = new SingleResponse<int>(exc);
            }

            return retorno;
        }
    }
}
