/*
 * Repository for PRODUTODETALHE rows that reads stock, price and label data and finds a detail's
 * active complements. Keys are matched on CODIGO, and a zero CODIGO counts as a new row for the
 * base CRUD repository. Each reader queries the context directly, and the single-row reads use
 * AsNoTracking, so changes to their results are not tracked by the context.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

#endregion

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoDetalheRepository : CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud.EFCrudRepository<
            PRODUTODETALHE, int, ConsumerContext>,
        IProdutoDetalheRepository
    {
        public ProdutoDetalheRepository(ConsumerContext context) : base(context)
        {
            // The base class receives this predicate, which is true only for rows whose CODIGO is
            // still zero.
            NewCondition = r => r.CODIGO == 0;
        }

        /// <summary>
        /// Gives the base class the predicate that matches an id against CODIGO.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Reads ESTOQUEATUAL for the row with this CODIGO and returns 0 when there is no row or
        /// the stock is null, so callers cannot tell those cases from a real zero. Unlike
        /// Selecionar, it does not filter on DATADELETE.
        /// </summary>
        public decimal RetornarSaldo(int codigo)
        {
            var saldo = default(decimal);

            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> filtro = r => r.CODIGO == codigo;
            var entity = Db.PRODUTODETALHE.AsNoTracking()
                .Where(filtro).FirstOrDefault();

            if (entity == null) return saldo;

            if (entity.ESTOQUEATUAL != null) saldo = entity.ESTOQUEATUAL.Value;

            return saldo;
        }

        public PRODUTODETALHE Selecionar(int codigo)
        {
            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> filtro =
                r => r.CODIGO == codigo && r.DATADELETE == null;

            return Db.PRODUTODETALHE.AsNoTracking().Where(filtro).FirstOrDefault();
        }


        /// <summary>
        /// Of the non-deleted details of one product, returns the one with the lowest CODIGO, or
        /// null when none exist.
        /// </summary>
        public PRODUTODETALHE SelecionarPorProduto(int codProduto)
        {
            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> filtro =
                r => r.CODIGOPRODUTO == codProduto && r.DATADELETE == null;

            return Db.PRODUTODETALHE.AsNoTracking()
                .Where(filtro).OrderBy(x => x.CODIGO)
                .FirstOrDefault();
        }

        /// <summary>
        /// The query is returned without being run, so it executes on each enumeration and needs
        /// the context to still be open.
        /// </summary>
        public IEnumerable<PRODUTODETALHE> ListarComplementos(int codProdutoDetalhe)
        {
            return Db.PRODUTODETALHECOMPLEMENTO
                .Where(r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe
                            && r.PRODUTODETALHE_COMPLEMENTO.DATADELETE == null
                            && r.PRODUTODETALHE_COMPLEMENTO.DATAPAUSADO == null).OrderBy(s => s.PRODUTODETALHE_COMPLEMENTO.PRODUTOS.NOME)
                .Select(r => r.PRODUTODETALHE_COMPLEMENTO);
        }

        /// <summary>
        /// Prices are loaded and then maximised in memory, so codes [3, 7] priced 10.5 and 12 give
        /// 12. An empty array or unmatched codes make Max throw InvalidOperationException.
        /// </summary>
        public decimal SelecionarMaiorPrecoVenda(int[] produtos)
        {
            return Db.PRODUTODETALHE.Where(r => produtos.Contains(r.CODIGO)).Select(r => r.PRECOVENDA).ToList()
                .Max();
        }

        /// <summary>
        /// Returns the parent product's CODIGOETIQUETA, or 0 when no detail has this code.
        /// </summary>
        public int SelecionarCategoria(int codProdutoDetalhe)
        {
            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> filtro = r => r.CODIGO == codProdutoDetalhe;

            return Db.PRODUTODETALHE.AsNoTracking()
                .Where(filtro)
                .Select(r => r.PRODUTOS.CODIGOETIQUETA)
                .FirstOrDefault();
        }
    }
}
