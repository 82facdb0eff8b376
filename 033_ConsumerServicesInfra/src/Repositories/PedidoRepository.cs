/*
 * Reads and lists PEDIDOS rows through the ConsumerContext passed in, on top of the generic EF
 * CRUD base, which gets its key lookup from GetExpression. Single-order selects by code or open
 * number also load USUARIOCRIADOR, then reload the entity so its values come from the database.
 * Lists filter on DATAFECHAMENTO, DATADELETE and NUMERO as each requires, and the code-only lists
 * run without tracking.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Repositories.PedidoModels;

using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class PedidoRepository : EFCrudRepository<PEDIDOS, int, ConsumerContext>, IPedidoRepository
    {
        public PedidoRepository(ConsumerContext context) : base(context)
        {
            // A PEDIDOS whose CODIGO is still 0 matches the NewCondition handed to the base class.
            this.NewCondition = r => r.CODIGO == 0;
        }

        #region EFCrudRepository<PEDIDOS, int, ConsumerContext>
        protected override System.Linq.Expressions.Expression<System.Func<PEDIDOS, bool>> GetExpression(int id)
        {
            // Key lookup for the base CRUD methods: id 7 becomes the filter CODIGO == 7.
            return r => r.CODIGO == id;
        }
        #endregion

        #region IPedidoRepository Members
        public PEDIDOS SelecionarPrimeiro()
        {
            // Lowest CODIGO in the table, with no DATADELETE filter; null when the table is empty.
            return Db.PEDIDOS
                .OrderBy(r => r.CODIGO)
                .Take(1)
                .FirstOrDefault();
        }

        public PEDIDOS SelecionarUltimo()
        {
            // Highest CODIGO, found by sorting descending; like SelecionarPrimeiro it does not
            // skip rows with DATADELETE.
            var consulta = Db.PEDIDOS.OrderByDescending(r => r.CODIGO);

            if (consulta == null)
                return null;

            return consulta
                .Take(1)
                .FirstOrDefault();
        }

        public PEDIDOS Selecionar(int codPedido)
        {
            var db = Db.PEDIDOS
                .Where(r => r.CODIGO == codPedido)
                .Include(r => r.USUARIOCRIADOR)
                .FirstOrDefault();

            // Reload reads the row again and overwrites the entity's values, because the query can
            // hand back an instance the context already tracks with older values; unsaved edits to
            // it are lost.
            if (db != null)
                base.Db.Entry(db).Reload();

            return db;
        }

        public PEDIDOS SelecionarNumeroAberto(int numero)
        {
            // Only an order with neither DATAFECHAMENTO nor DATADELETE can match the number; if
            // several match, which one comes back is not fixed.
            var db = Db.PEDIDOS
                .Where(r => r.NUMERO == numero && r.DATAFECHAMENTO == null && r.DATADELETE == null)
                .Include(r => r.USUARIOCRIADOR)
                .FirstOrDefault();

            if (db != null)
                base.Db.Entry(db).Reload();

            return db;
        }

        public IEnumerable<PEDIDOS> ListarPeriodo(Intervalo<System.DateTime> periodo)
        {
            // Both bounds are inclusive: with Termino at 23:59:59, an order opened at exactly
            // 23:59:59 is listed.
            return Db.PEDIDOS
                .Where(r => r.DATAABERTURA >= periodo.Inicio && r.DATAABERTURA <= periodo.Termino && r.DATADELETE == null)
                .ToList();
        }

        public IEnumerable<int> ListarCodigoAguardandoImpressao()
        {
            System.Linq.Expressions.Expression<System.Func<PEDIDOS, bool>> expresaoWhere =
                r => r.IMPRESSAOSOLICITADA == OpcoesSN.Sim;

            // Ascending codes of every order with IMPRESSAOSOLICITADA set to Sim, with no
            // DATADELETE filter.
            return Db.PEDIDOS.AsNoTracking().Where(expresaoWhere).OrderBy(r => r.CODIGO).Select(r => r.CODIGO).ToList();
        }

        public IEnumerable<int> ListarCodigosMobilePorTag(int qtd, params string[] tags)
        {
            // Open, undeleted orders whose NUMERO is -1 or positive and whose TAG is in tags; an
            // empty tags array matches nothing.
            System.Linq.Expressions.Expression<System.Func<PEDIDOS, bool>> expresaoWhere =
                r => r.DATADELETE == null && r.DATAFECHAMENTO == null && (r.NUMERO == -1 || r.NUMERO > 0) && tags.Contains(r.TAG);

            // Take after OrderBy keeps the qtd lowest codes, e.g. qtd 2 over codes 5, 3, 9 gives 3
            // and 5.
            return Db.PEDIDOS.AsNoTracking().Where(expresaoWhere).OrderBy(r => r.CODIGO).Select(r => r.CODIGO).Take(qtd).ToList();
        }

        public InfoPedidoNumero SelecionarNumero(int codPedido)
        {
            // Only CODIGO and NUMERO are projected, so no entity is loaded; null when the code
            // does not exist.
            return Db.PEDIDOS
                .Where(r => r.CODIGO == codPedido)
                .Select(r => new InfoPedidoNumero()
                {
                    Codigo = r.CODIGO,
                    Numero = r.NUMERO
                })
                .FirstOrDefault();
        }

        public IEnumerable<PEDIDOS> ListarMesasOuComandasAbertos()
        {
            // Open, undeleted orders with a positive NUMERO, sorted by it, with CONTATOS,
            // PEDIDOCARDAPIO and PEDIDOMESAS loaded by the same query.
            return Db.PEDIDOS
                .Where(r => r.DATAFECHAMENTO == null && r.DATADELETE == null && r.NUMERO > 0)
                .OrderBy(r => r.NUMERO)
                .Include(r => r.CONTATOS)
                .Include(r => r.PEDIDOCARDAPIO)
                .Include(r => r.PEDIDOMESAS)
                .ToList();
        }
        #endregion
    }
}
