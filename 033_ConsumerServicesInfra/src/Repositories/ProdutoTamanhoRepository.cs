/*
 * Maps PRODUTOTAMANHO to the generic EF CRUD base by int CODIGO. It lists the sizes a product
 * offers, which are taken from the product's detail rows rather than read from the size table
 * alone.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class ProdutoTamanhoRepository : EFCrudRepository<PRODUTOTAMANHO, int, ConsumerContext>, IProdutoTamanhoRepository
    {
        public ProdutoTamanhoRepository(ConsumerContext context) : base(context)
        {
        }

        protected override System.Linq.Expressions.Expression<System.Func<PRODUTOTAMANHO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Yields one PRODUTOTAMANHO per matching detail row, so two details with the same size
        /// return that size twice. For example, details sized 3, 1, 3 give [1, 3, 3].
        /// </summary>
        public IEnumerable<PRODUTOTAMANHO> SelecionarTamanhosProduto(int codProduto)
        {
            // A detail counts only when all of these hold: it has a size and is neither deleted
            // nor paused; its product is personalizable and not discontinued; neither the
            // product's ETIQUETAS nor the size itself is deleted.
            System.Linq.Expressions.Expression<Func<PRODUTODETALHE, bool>> exp = r => r.CODIGOPRODUTO == codProduto
                                                                                      && r.CODIGOPRODUTOTAMANHO != null
                                                                                      && r.DATADELETE == null
                                                                                      && r.DATAPAUSADO == null
                                                                                      && r.PRODUTOS.PERSONALIZAVEL
                                                                                      && r.PRODUTOS.DESCONTINUADO == OpcoesSN.Nao
                                                                                      && r.PRODUTOS.ETIQUETAS.DATADELETE == null
                                                                                      && r.PRODUTOTAMANHO.DATADELETE == null;
            // Ordering on the detail's size code before the projection returns the sizes sorted by
            // code. ToList runs the query at once, and the entities stay tracked.
            return Db.PRODUTODETALHE
                .Where(exp)
                .OrderBy(r =>r.CODIGOPRODUTOTAMANHO)
                .Select(r => r.PRODUTOTAMANHO)
                .ToList();
        }
    }
}
