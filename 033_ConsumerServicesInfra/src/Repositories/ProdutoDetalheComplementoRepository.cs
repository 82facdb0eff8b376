/*
 * Keeps PRODUTODETALHECOMPLEMENTO rows, each holding a CODIGOPRODUTODETALHE and a
 * CODIGOPRODUTODETALHECOMPLEMENTO, on top of the generic EF CRUD base. Lookups filter on one or
 * both columns and order by CODIGO. The two Excluir methods take the CODIGO values to keep for one
 * column's value, remove every other row with that value and save.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.Repositories;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoDetalheComplementoRepository : EFCrudRepository<PRODUTODETALHECOMPLEMENTO, int, ConsumerContext>, IProdutoDetalheComplementoRepository
    {
        public ProdutoDetalheComplementoRepository(ConsumerContext context) : base(context)
        {
            // A row whose CODIGO is still 0 matches the NewCondition handed to the base class.
            this.NewCondition = r => r.CODIGO == 0;
        }

        #region EFCrudRepository<PRODUTODETALHECOMPLEMENTO, int, ConsumerContext>
        protected override System.Linq.Expressions.Expression<System.Func<PRODUTODETALHECOMPLEMENTO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }
        #endregion

        #region IProdutoDetalheComplementoRepository
        public IEnumerable<PRODUTODETALHECOMPLEMENTO> Listar(int? codProdutoDetalhe, int? codProdutoDetalheComplemento)
        {
            System.Linq.Expressions.Expression<System.Func<PRODUTODETALHECOMPLEMENTO, bool>> by;

            // Only one filter is applied: when codProdutoDetalhe has a value,
            // codProdutoDetalheComplemento is ignored, so (4, 9) lists every row of detail 4.
            if (codProdutoDetalhe.HasValue)
            {
                by = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe;
            }
            else
            {
                by = r => r.CODIGOPRODUTODETALHECOMPLEMENTO == codProdutoDetalheComplemento;
            }

            return dbSet.Where(by).OrderBy(r => r.CODIGO).ToList();
        }

        public PRODUTODETALHECOMPLEMENTO Selecionar(int codProdutoDetalhe, int codProdutoDetalheComplemento)
        {
            System.Linq.Expressions.Expression<System.Func<PRODUTODETALHECOMPLEMENTO, bool>> by =
                r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe && r.CODIGOPRODUTODETALHECOMPLEMENTO == codProdutoDetalheComplemento;

            // If the pair occurs more than once, the row with the lowest CODIGO is returned; null
            // when none match.
            return dbSet.Where(by).OrderBy(r => r.CODIGO).FirstOrDefault();
        }

        public void ExcluirOutrosComplementos(int codProdutoDetalhe, List<int> existentes)
        {
            // existentes lists the CODIGO values to keep; an empty list removes every row of that
            // detail.
            System.Linq.Expressions.Expression<System.Func<PRODUTODETALHECOMPLEMENTO, bool>> by =
                r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe && existentes.Contains(r.CODIGO) == false;

            var db = dbSet.Where(by).OrderBy(r => r.CODIGO).ToList();

            foreach (var d in db)
            {
                dbSet.Remove(d);
            }

            // SaveChanges runs only when at least one row was removed.
            if (db.Count() > 0)
                SaveChanges();
        }
        
        /// <summary>
        /// Mirror of ExcluirOutrosComplementos keyed on the complement column: its rows whose
        /// CODIGO is not in existentes are removed, then saved if any were.
        /// </summary>
        public void ExcluirOutrosProdutos(int codProdutoDetalheComplemento, List<int> existentes)
        {
            System.Linq.Expressions.Expression<System.Func<PRODUTODETALHECOMPLEMENTO, bool>> by =
                r => r.CODIGOPRODUTODETALHECOMPLEMENTO == codProdutoDetalheComplemento && existentes.Contains(r.CODIGO) == false;

            var db = dbSet.Where(by).OrderBy(r => r.CODIGO).ToList();

            foreach (var d in db)
            {
                dbSet.Remove(d);
            }

            if (db.Count() > 0)
                SaveChanges();
        }
        #endregion
    }
}
