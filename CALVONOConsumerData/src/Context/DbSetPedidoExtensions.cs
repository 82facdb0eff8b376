/*
 * Queries orders and acts on one order: lists live orders and the open tables or tabs, checks its
 * state, sets its tag and marks its kitchen items. The order-wide marks load that kitchen's live
 * items into memory, skip those already stamped and reuse the item-level marks, so earlier stamps
 * are kept. Every change here takes effect only when the context is saved.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetPedidoExtensions
    {
        /// <summary>
        /// Pedidos não excluídos.
        /// </summary>
        public static IQueryable<PEDIDOS> Listar(this DbSet<PEDIDOS> pedidos)
            => pedidos.Where(r => r.DATADELETE == null);

        /// <summary>
        /// Mesas e comandas abertas (NUMERO maior que zero), pela ordem do número.
        /// </summary>
        public static IQueryable<PEDIDOS> ListarMesasOuComandasAbertos(this DbSet<PEDIDOS> pedidos)
            => pedidos
                .Where(r => r.DATAFECHAMENTO == null && r.DATADELETE == null && r.NUMERO > 0)
                .OrderBy(r => r.NUMERO)
                .Include(r => r.CONTATOS)
                .Include(r => r.PEDIDOCARDAPIO)
                .Include(r => r.PEDIDOMESAS);

        public static void AtualizarTag(this DbSet<PEDIDOS> pedidos, int codPedido, string tag)
        {
            // Find returns null for an unknown code, and the assignment below then throws
            // NullReferenceException.
            var pedido = pedidos.Find(codPedido);
            pedido.TAG = tag;
        }

        /// <summary>
        /// Returns false both when the order does not exist and when its PEDIDOCARDAPIO has no
        /// NOTA.
        /// </summary>
        public static bool IsAvaliado(this DbSet<PEDIDOS> pedidos, int codPedido)
            => pedidos.Any(r => r.CODIGO == codPedido && r.PEDIDOCARDAPIO.NOTA != null);

        /// <summary>
        /// A deleted order also counts as closed; an unknown code returns false.
        /// </summary>
        public static bool IsFechado(this DbSet<PEDIDOS> pedidos, int codPedido)
            => pedidos.Any(r => r.CODIGO == codPedido && (r.DATAFECHAMENTO != null || r.DATADELETE != null));

        public static void MarcarProduzidoPorPedido(this DbSet<PEDIDOS> pedidos, int codPedido, int codCozinha, int codColaborador)
        {
            foreach (var item in ItensDaCozinha(pedidos, codPedido, codCozinha).Where(i => i.DATAHORAPRODUZIDO == null))
                item.MarcarProduzido(codColaborador);
        }

        public static void MarcarEntreguePorPedido(this DbSet<PEDIDOS> pedidos, int codPedido, int codCozinha, int codColaborador)
        {
            foreach (var item in ItensDaCozinha(pedidos, codPedido, codCozinha).Where(i => i.DATAHORAENTREGUE == null))
                item.MarcarEntregue(codColaborador);
        }

        /// <summary>
        /// ToList loads the items once, so the callers' loops change tracked entities in memory.
        /// </summary>
        private static IEnumerable<ITENSPEDIDO> ItensDaCozinha(DbSet<PEDIDOS> pedidos, int codPedido, int codCozinha)
            => pedidos.Where(r => r.CODIGO == codPedido)
                .SelectMany(r => r.ITENSPEDIDO)
                .Where(i => i.DATADELETE == null && i.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == codCozinha)
                .ToList();
    }
}
