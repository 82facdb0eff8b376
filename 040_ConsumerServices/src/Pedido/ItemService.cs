/*
 * Reads one collaborator's recent order items and a single setting, using the context inherited
 * from ServiceContext.
 */
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using ILogger = Consumer.CommonObjects.Logging.ILogger;
using System.Data.Entity.Migrations;

namespace Consumer.Services.Pedido
{
    public class ItemService : ServiceContext
    {
        public ItemService(ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context)
            : base(logger, context)
        {

        }

        /// <summary>
        /// Returns at most qtdItens of this collaborator's items, newest first by DATAHORACADASTRO.
        /// An item is skipped if it, its order or its product detail has DATADELETE set. The
        /// results are not tracked for changes.
        /// </summary>
        public List<ITENSPEDIDO> ListarUltimosItens(int qtdItens, int codigoColaborador)
        {
            return Db.ITENSPEDIDO
                .AsNoTracking()
                .Where(e=>e.DATADELETE==null && e.PEDIDOS.DATADELETE==null && e.PRODUTODETALHE.DATADELETE==null && e.CODIGOCOLABORADOR==codigoColaborador)
                .OrderByDescending(o=>o.DATAHORACADASTRO)
                .Take(qtdItens)
                .ToList();
        }
        /// <summary>
        /// Returns MESAOUCOMANDA from the first CONFIG row, or null when CONFIG has no rows.
        /// </summary>
        public string ConfigMesaOuComanda()
        {
            return this.Db.CONFIG.Select(s => s.MESAOUCOMANDA).FirstOrDefault();
        }
    }
}
