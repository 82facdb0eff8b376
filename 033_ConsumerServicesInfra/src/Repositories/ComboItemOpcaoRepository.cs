/*
 * Reads combo item options (COMBOITEMOPCAO) from ConsumerContext for combo products.
 * CriarFiltroBase builds the shared filter for the combo-wide queries, and SelecionarOpcaoCombo
 * narrows it further. The per-item queries build their own, narrower filters. Every query drops
 * soft-deleted options and option products that are deleted or paused, and the list queries
 * materialize with ToList.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class ComboItemOpcaoRepository
        : EFCrudRepository<COMBOITEMOPCAO, int, ConsumerContext>, IComboItemOpcaoRepository
    {
        public ComboItemOpcaoRepository(ConsumerContext context)
            : base(context)
        {
            // Gives the base NewCondition a predicate matching CODIGOCOMBOITEM 0.
            NewCondition = r => r.CODIGOCOMBOITEM == 0; 
        }

        protected override System.Linq.Expressions.Expression<Func<COMBOITEMOPCAO, bool>> GetExpression(int id)
        {
            // The key used by the base lookups is CODIGOCOMBOITEM, not an option-specific column.
            return r => r.CODIGOCOMBOITEM == id;
        }


        /// <summary>
        /// Shared filter: the option's combo item belongs to combo product detail
        /// codProdutoDetalhe, and neither the option nor its combo item is deleted. The option's
        /// product detail must also be neither deleted nor paused.
        /// </summary>
        private System.Linq.Expressions.Expression<Func<COMBOITEMOPCAO, bool>> CriarFiltroBase(int codProdutoDetalhe)
        {
            return r => r.COMBOITEM.CODIGOPRODUTODETALHE == codProdutoDetalhe &&
                        !r.DATADELETE.HasValue && !r.COMBOITEM.DATADELETE.HasValue &&
                        !r.PRODUTODETALHE.DATADELETE.HasValue && !r.PRODUTODETALHE.DATAPAUSADO.HasValue;
        }

        /// <summary>
        /// Seleciona a opção com menor preço
        /// </summary>
        /// <param name="codProdutoDetalheCombo"></param>
        /// <param name="codProdutoDetalhe"></param>
        /// <returns></returns>
        public COMBOITEMOPCAO SelecionarOpcaoCombo(int codProdutoDetalheCombo, int codProdutoDetalhe)
        {
            var e = CriarFiltroBase(codProdutoDetalheCombo);

            // Adds the option's own product detail to the base filter through the And extension.
            e = e.And(r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe);

            // Ascending PRECONOCOMBO puts the cheapest first; with prices 5.00 and 3.50 the 3.50
            // option is returned. The result is null when nothing matches.
            return Db.COMBOITEMOPCAO
                .Where(e)
                .OrderBy(r => r.PRECONOCOMBO)
                .FirstOrDefault();
        }

        public COMBOITEMOPCAO SelecionarOpcaoComboPorItem(int codComboItem, int codProdutoDetalhe)
        {
            // Unlike CriarFiltroBase, this filter does not check COMBOITEM.DATADELETE. It expects
            // exactly one combo item and one product detail, and returns null if no option
            // matches.
            var e = (Expression<Func<COMBOITEMOPCAO, bool>>)(r => r.CODIGOCOMBOITEM == codComboItem && r.CODIGOPRODUTODETALHE == codProdutoDetalhe && r.DATADELETE == null && r.PRODUTODETALHE.DATADELETE == null && r.PRODUTODETALHE.DATAPAUSADO == null);

            return Db.COMBOITEMOPCAO
                .Where(e)
                .FirstOrDefault();
        }

        /// <summary>
        /// Lista todas as opções de um combo
        /// </summary>
        /// <param name="codProdutoDetalheCombo"></param>
        /// <returns></returns>
        public IEnumerable<COMBOITEMOPCAO> ListarOpcoesCombo(int codProdutoDetalheCombo)
        {
            var e = CriarFiltroBase(codProdutoDetalheCombo);

            // Sorting by CODIGOCOMBOITEM keeps the options of each combo item next to each other.
            return Db.COMBOITEMOPCAO
                .Where(e)
                .OrderBy(r => r.CODIGOCOMBOITEM)
                .ToList();
        }

        /// <summary>
        /// Lista todas as opções de um item
        /// </summary>
        /// <param name="codComboItem"></param>
        /// <returns></returns>
        public IEnumerable<COMBOITEMOPCAO> ListarOpcoesItem(int codComboItem)
        {
            // Options of one combo item whose own row and product detail are not deleted, and
            // whose product detail is not paused.
            Expression<Func<COMBOITEMOPCAO, bool>> e = r => r.CODIGOCOMBOITEM == codComboItem
                    && r.DATADELETE == null
                    && r.PRODUTODETALHE.DATADELETE == null && r.PRODUTODETALHE.DATAPAUSADO == null;

            return Db.COMBOITEMOPCAO
                .Where(e)
                .OrderBy(r => r.PRODUTODETALHE.PRODUTOS.NOME)
                .ToList();
        }
    }
}
