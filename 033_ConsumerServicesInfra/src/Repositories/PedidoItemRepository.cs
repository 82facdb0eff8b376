/*
 * Reads order items (ITENSPEDIDO) through the EF context inherited from the generic CRUD base, for
 * single lookups, code lists, entity lists and yes/no checks. Items form a tree through CODIGOPAI,
 * where a null parent marks a top-level item, and a non-null DATADELETE marks a soft-deleted row
 * that most queries leave out. Each query builds a filter expression, adds optional conditions
 * with the And extension, and then runs it, mostly without change tracking. AcharCodigoRaiz walks
 * up the tree so that the code lists can report every matched child under its top-level ancestor.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Repositories.Models;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{

    public class PedidoItemRepository : CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud.EFCrudRepository<ITENSPEDIDO, int, ConsumerContext>, IPedidoItemRepository
    {
        public PedidoItemRepository(ConsumerContext context) : base(context)
        {
            // The base class gets NewCondition as r.CODIGO == 0, so a row whose key is still zero
            // is the one it tests as new.
            this.NewCondition = (r) => r.CODIGO == 0;
        }


        /// <summary>
        /// Gives the base CRUD operations the key filter, matching the integer id against CODIGO.
        /// </summary>
        protected override System.Linq.Expressions.Expression<System.Func<ITENSPEDIDO, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        #region privados

        /// <summary>
        /// Runs one query per level, following CODIGOPAI up until a row has no parent, and returns
        /// that row's code. For example, with 30 under 20 and 20 under 10, a call with 30 recurses
        /// to 20 and then 10, and returns 10. A code with no row also returns itself, because
        /// FirstOrDefault then yields null. Deleted rows are not skipped on the way up.
        /// </summary>
        private int AcharCodigoRaiz(int codigo)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGO == codigo;
            var codigoPai = Db.ITENSPEDIDO.Where(condicao).Select(r => r.CODIGOPAI).FirstOrDefault();
            if (codigoPai != null)
            {
                return AcharCodigoRaiz(codigoPai.Value);
            }
            return codigo;
        }
        #endregion


        public ITENSPEDIDO Localizar(int codigo)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGO == codigo;

            // This query is tracked rather than AsNoTracking, so the found entity can then be
            // passed to Db.RefreshEntity.
            var item = Db.ITENSPEDIDO.Where(condicao).FirstOrDefault();
            if (item != null) Db.RefreshEntity(item);
            return item;
        }



        public ITENSPEDIDO LocalizarPorItemOrigem(int codItemOrigem)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOITEMORIGEM == codItemOrigem;

            // When several items share the origin code, the query has no ordering, so which one is
            // returned is not fixed.
            var item = Db.ITENSPEDIDO.Where(condicao).FirstOrDefault();
            if (item != null) Db.RefreshEntity(item);
            return item;
        }

        public IEnumerable<int> ListarCodigoPorPedido(int codPedido, bool apenasAtivos)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOPEDIDO == codPedido;
            if (apenasAtivos)
            {
                // Only when apenasAtivos is set are soft-deleted rows dropped; otherwise deleted
                // items are listed as well.
                condicao = condicao.And(r => r.DATADELETE == null);
            }

            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .Select(r => r.CODIGO)
                                .ToList();

        }

        public IEnumerable<int> ListarCodigoPorPagamento(int codPagamento, bool apenasAtivos)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOPAGAMENTO == codPagamento;
            if (apenasAtivos)
            {
                condicao = condicao.And(r => r.DATADELETE == null);
            }

            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .Select(r => r.CODIGO)
                                .ToList();
        }

        /// <summary>
        /// Lists only the direct, non-deleted children of codPai, ordered by code; grandchildren
        /// are not included.
        /// </summary>
        public IEnumerable<int> ListarEstruturaCodigo(int codPai)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPAI == codPai) && r.DATADELETE == null;



            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .Select(r => r.CODIGO)
                                .ToList();

        }

        public IEnumerable<int> ListarEstruturaCodigoPrincipalPedido(int codPedido)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido) && r.CODIGOPAI == null && r.DATADELETE == null;

            var query = Db.ITENSPEDIDO.AsNoTracking().Where(condicao).OrderBy(r => r.CODIGO);

            return query.Select(r => r.CODIGO)
                                .ToList();
        }

        /// <summary>
        /// Unlike the overload above, this does not restrict matches to top-level rows. Each item
        /// created at or after partirDe is mapped to its root, and each root is reported once. For
        /// example, rows 5 (root), 6 (child of 5) and 8 (child of 6) all map to 5 and give [5]. A
        /// root is reported even when it was created before partirDe.
        /// </summary>
        public IEnumerable<int> ListarEstruturaCodigoPrincipalPedido(int codPedido, DateTime partirDe)
        {
            var lista = new List<int>();


            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido) && r.DATAHORACADASTRO >= partirDe && r.DATADELETE == null;

            var query = Db.ITENSPEDIDO.AsNoTracking().Where(condicao).OrderBy(r => r.CODIGO);

            foreach (var item in query.Select(r => new { r.CODIGO, CODIGOPAIRAIZ = r.CODIGOPAI }).ToList())
            {
                int codFinal;
                if (item.CODIGOPAIRAIZ is null)
                {
                    codFinal = item.CODIGO;
                }
                else
                {
                    codFinal = AcharCodigoRaiz(item.CODIGOPAIRAIZ.Value);
                }
                // This is a linear duplicate check, so the list keeps the order in which each root
                // first appears, following the CODIGO order of the matched items.
                if (lista.IndexOf(codFinal) < 0)
                {
                    lista.Add(codFinal);
                }
            }
            return lista;


        }

        /// <summary>
        /// Uses the same root mapping and de-duplication as the date overload, but selects
        /// non-deleted items of the order whose VALORTOTAL is null, at any level.
        /// </summary>
        public IEnumerable<int> ListarEstruturaCodigoPrincipalPedidoTotalNulo(int codPedido)
        {
            var lista = new List<int>();

            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido) && r.VALORTOTAL == null && r.DATADELETE == null;

            var query = Db.ITENSPEDIDO.AsNoTracking().Where(condicao).OrderBy(r => r.CODIGO);

            foreach (var item in query.Select(r => new { r.CODIGO, CODIGOPAIRAIZ = r.CODIGOPAI }).ToList())
            {
                int codFinal;

                if (item.CODIGOPAIRAIZ is null)
                {
                    codFinal = item.CODIGO;
                }
                else
                {
                    codFinal = AcharCodigoRaiz(item.CODIGOPAIRAIZ.Value);
                }

                if (lista.IndexOf(codFinal) < 0)
                {
                    lista.Add(codFinal);
                }
            }

            return lista;
        }

        public IEnumerable<int> ListarCodigoCozinhaPrincipal(int codCozinha, DateTime inicioEm, bool? produzido, bool? entregue)
        {
            // Starting filter: top-level, non-deleted items of a non-deleted order whose product
            // belongs to codCozinha and that were created from inicioEm on.
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.DATADELETE == null
                   && r.CODIGOPAI == null
                   && r.PEDIDOS.DATADELETE == null
                   && r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == codCozinha
                   && r.DATAHORACADASTRO >= inicioEm;


            // produzido is tri-state: true keeps produced items, false keeps unproduced ones, and
            // null adds no condition. The entregue block below works the same way with
            // DATAHORAENTREGUE.
            if (produzido.GetValueOrDefault())
            {
                condicao = condicao.And(r => r.DATAHORAPRODUZIDO != null);
            }
            else if (produzido == false)
            {
                condicao = condicao.And(r => r.DATAHORAPRODUZIDO == null);
            }


            if (entregue.GetValueOrDefault())
            {
                condicao = condicao.And(r => r.DATAHORAENTREGUE != null);
            }
            else if (entregue == false)
            {
                condicao = condicao.And(r => r.DATAHORAENTREGUE == null);
            }


            // Results come in creation-time order, not code order, unlike most lists here.
            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.DATAHORACADASTRO)
                                .Select(r => r.CODIGO)
                                .ToList();


        }

        /// <summary>
        /// Lists direct children of codItemPai whose product has no kitchen or belongs to
        /// codCozinha, so kitchen-less children are kept alongside the parent's kitchen.
        /// </summary>
        public IEnumerable<int> ListarCodigoCozinhaFilhos(int codItemPai, int codCozinha)
        {


            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPAI == codItemPai)
                   && r.DATADELETE == null
                   && ((r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == null)
                    || (r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == codCozinha));

            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.DATAHORACADASTRO)
                                .Select(r => r.CODIGO)
                                .ToList();
        }

        #region ListarPorPedido

        /// <summary>
        /// A null filtroItem adds no conditions, so every item of the order is returned, deleted
        /// ones included, and the result is untracked.
        /// </summary>
        private IEnumerable<ITENSPEDIDO> ListarPorPedidoInternal(int codPedido, FiltroItem filtroItem)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido);
            var refresh = true;
            if (filtroItem != null && filtroItem.ApenasPrincipal)
            {
                condicao = condicao.And(r => r.CODIGOPAI == null);
            }

            if (filtroItem != null && filtroItem.ApenasAtivos)
            {
                condicao = condicao.And(r => r.DATADELETE == null);
            }

            if (filtroItem != null && filtroItem.IgnorarItensServico)
            {
                condicao = condicao.And(r => r.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.Servico);
            }





            // The product detail and product are loaded eagerly, so callers can read them after
            // the query has run.
            IQueryable<ITENSPEDIDO> query = Db.ITENSPEDIDO.Include(i => i.PRODUTODETALHE)
                                    .Include(i => i.PRODUTODETALHE.PRODUTOS)
                                    .Where(condicao).OrderBy(r => r.CODIGO);

            // Only ManterVinculo keeps the entities tracked by the context. Those results are then
            // passed to RefreshEntity, while untracked results skip that step.
            if (filtroItem is null || !filtroItem.ManterVinculo)
            {
                refresh = false;
                query = query.AsNoTracking();
            }

            IEnumerable<ITENSPEDIDO> itens = query.ToList();

            if (refresh)
            {
                Db.RefreshEntity(itens);
            }

            return itens;


        }

        public IEnumerable<ITENSPEDIDO> ListarPorPedido(int codPedido)
        {
            // The default filter keeps active items at every level, untracked.
            var filtro = new FiltroItem()
            {
                ApenasAtivos = true,
                ApenasPrincipal = false,
                ManterVinculo = false
            };

            return ListarPorPedidoInternal(codPedido, filtro);
        }

        public IEnumerable<ITENSPEDIDO> ListarPorPedido(int codPedido, FiltroItem filtro)
        {


            return ListarPorPedidoInternal(codPedido, filtro);


        }

        #endregion

        public IEnumerable<ITENSPEDIDO> ListarEstruturaPedido(int codPedido, int? codPai)
        {
            // codPai is compared directly with CODIGOPAI, so the caller chooses which level of the
            // order's active items is listed.
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido) && r.DATADELETE == null && r.CODIGOPAI == codPai;

            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .ToList();

        }

        public IEnumerable<ITENSPEDIDO> ListarFilho(int codPai, TiposItemFilho tipo, bool somenteAtivos)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPAI == codPai);

            if (somenteAtivos)
            {
                condicao = condicao.And(r => r.DATADELETE == null);
            }
            // SomenteFilhosInterno excludes Complemento items and SomenteFilhosExterno keeps only
            // them. Any other value of tipo adds no type condition.
            if (tipo == TiposItemFilho.SomenteFilhosInterno)
            {
                condicao = condicao.And(r => r.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.Complemento);
            }
            else if (tipo == TiposItemFilho.SomenteFilhosExterno)
            {
                condicao = condicao.And(r => r.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.Complemento);
            }


            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .ToList();
        }

        public bool VerificarItensAtivos(int codPedido)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null;

            // Only non-deleted items count here.
            return Db.ITENSPEDIDO.Where(condicao).Any();
        }

        public bool VerificarItensLancados(int codPedido)
        {
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOPEDIDO == codPedido;

            // Soft-deleted items also count, so this can be true while VerificarItensAtivos is
            // false.
            return Db.ITENSPEDIDO.Where(condicao).Any();


        }

        public IEnumerable<ITENSPEDIDO> SelecionarPassivelDevolucao(int? codPedido, int? codItem)
        {

            var lista = new List<ITENSPEDIDO>();
            // When codPedido is given, codItem is ignored; with neither, the list stays empty.
            if (codPedido.HasValue)
            {
                System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPEDIDO == codPedido.Value)
                      && (r.DATADELETE == null)
                      && (r.QUANTIDADE > 0);
                lista = Db.ITENSPEDIDO.AsNoTracking().Where(condicao).OrderBy(r => r.CODIGO).ToList();

            }
            else if (codItem.HasValue)
            {
                System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGO == codItem.Value) && r.DATADELETE == null;

                // The item is loaded untracked, and its children are then reached through
                // ITENSPEDIDOFILHOS.
                var item = Db.ITENSPEDIDO.AsNoTracking().Where(condicao).FirstOrDefault();
                if (item != null)
                {
                    if (item.QUANTIDADE > 0)
                    {
                        lista.Add(item);
                    }

                    // Descends two levels only, to children and grandchildren, adding those with a
                    // positive quantity. The deleted flag is not checked at these levels.
                    foreach (var filho in item.ITENSPEDIDOFILHOS)
                    {
                        if (filho.QUANTIDADE > 0)
                        {
                            lista.Add(filho);
                        }

                        foreach (var neto in filho.ITENSPEDIDOFILHOS)
                        {
                            if (neto.QUANTIDADE > 0)
                            {
                                lista.Add(neto);
                            }
                        }
                    }

                }
            }

            // This final filter runs in memory and is deferred, so it is evaluated when the caller
            // enumerates. It keeps items whose product is stock-controlled or whose recipe has any
            // stock-controlled ingredient.
            return lista.Where(i => i.PRODUTODETALHE.ESTOQUECONTROLADO || i.PRODUTODETALHE.ITENSDAFICHA.Any(ficha => ficha.PRODUTODETALHEITEM.ESTOQUECONTROLADO));
        }

        public IEnumerable<ITENSPEDIDO> SelecionarItensNaoComplementoInterno(int codItemPai)
        {


            // Keeps non-deleted children with positive quantity whose product type is not
            // Complemento and that carry a positive unit or total price. A null price fails its
            // comparison, so a child needs at least one non-null positive price.
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGOPAI == codItemPai)
                               && (r.DATADELETE == null)
                              && r.QUANTIDADE > 0
                              && (r.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO != (int)ProdutoTipos.Complemento)
                              && ((r.VALORUNITARIO > 0)
                                  || (r.VALORTOTAL > 0));


            return Db.ITENSPEDIDO.AsNoTracking()
                                .Where(condicao)
                                .OrderBy(r => r.CODIGO)
                                .ToList();

        }

        public bool VerificarItensTotalNulo(int codPedido)
        {
            // Unlike ListarEstruturaCodigoPrincipalPedidoTotalNulo, this check looks only at
            // top-level items.
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => r.CODIGOPEDIDO == codPedido && r.CODIGOPAI == null && r.DATADELETE == null && r.VALORTOTAL == null;

            return Db.ITENSPEDIDO.Where(condicao).Any();
        }

        public bool VerificarImpressaoPrincipalOuFilhos(int codItem)
        {
            // Matches the item itself or its direct children, not deeper descendants, that are
            // marked as printed.
            System.Linq.Expressions.Expression<Func<ITENSPEDIDO, bool>> condicao = r => (r.CODIGO == codItem || r.CODIGOPAI == codItem) && r.IMPRESSO == OpcoesSN.Sim;

            return Db.ITENSPEDIDO.AsNoTracking().Where(condicao).Any();
        }
    }
}
