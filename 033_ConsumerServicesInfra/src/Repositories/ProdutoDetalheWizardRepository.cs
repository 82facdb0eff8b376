/*
 * Repository for PRODUTODETALHEWIZARD, keyed by CODIGOPRODUTODETALHE, that decides which wizard
 * questions are active for a product detail. The two public queries share one filter over WIZARD
 * rows. One query only checks whether any row matches, and the other lists the matching question
 * codes in display order, so both always agree on what counts as active.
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
    public class ProdutoDetalheWizardRepository : CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud.EFCrudRepository<
            PRODUTODETALHEWIZARD, int, ConsumerContext>,
        IProdutoDetalheWizardRepository
    {
        public ProdutoDetalheWizardRepository(ConsumerContext context) : base(context)
        {
            // A zero CODIGOPRODUTODETALHE marks the row as new for the base class.
            NewCondition = r => r.CODIGOPRODUTODETALHE == 0;
        }

        protected override System.Linq.Expressions.Expression<Func<PRODUTODETALHEWIZARD, bool>> GetExpression(
            int id)
        {
            return r => r.CODIGOPRODUTODETALHE == id;
        }

        /// <summary>
        /// A WIZARD row passes when it, its PRODUTODETALHEWIZARD and its question are not deleted
        /// and the wizard STATUS is 1. It also needs at least one non-deleted option that either
        /// has no linked product detail or links to one that is not paused.
        /// </summary>
        private System.Linq.Expressions.Expression<Func<WIZARD, bool>> CriarFiltroBase(int codProdutoDetalhe)
        {
            return r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe
                        && r.DATADELETE == null
                        && r.PRODUTODETALHEWIZARD.STATUS == 1
                        && r.PRODUTODETALHEWIZARD.DATADELETE == null
                        && r.WIZARDPERGUNTAS.DATADELETE == null
                        && r.WIZARDPERGUNTAS.WIZARDOPCOES.Any(s => s.DATADELETE == null
                                                                   && (s.CODIGOPRODUTODETALHE == null ||
                                                                       s.PRODUTODETALHE.DATAPAUSADO ==
                                                                       null));
        }

        /// <summary>
        /// Returns true exactly when ListarCodigoPerguntasAtivas would return a non-empty list.
        /// </summary>
        public bool VerificarPerguntasAtivas(int codProdutoDetalhe)
        {
            var filtro = CriarFiltroBase(codProdutoDetalhe);
            return Db.WIZARD.Any(filtro);
        }

        public IEnumerable<int> ListarCodigoPerguntasAtivas(int codProdutoDetalhe)
        {
            var filtro = CriarFiltroBase(codProdutoDetalhe);

            // Results are sorted by ORDEM and loaded into a list before returning, so they come
            // back in display order.
            return Db.WIZARD.AsNoTracking()
                .Where(filtro)
                .OrderBy(r => r.ORDEM)
                .Select(r => r.CODIGOWIZARDPERGUNTA)
                .ToList();
        }
    }
}
