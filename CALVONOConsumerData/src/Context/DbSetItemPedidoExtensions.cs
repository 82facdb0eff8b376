/*
 * Lists order items and stamps kitchen items as produced or delivered; every listing leaves out
 * soft-deleted rows. An item is in production while DATAHORAPRODUZIDO is null, and awaits delivery
 * once that is set and DATAHORAENTREGUE is still null. The Marcar methods only change tracked
 * entities, so the stamps reach the database when the caller saves the context. The internal
 * overloads are shared with the order-wide marks in DbSetPedidoExtensions.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetItemPedidoExtensions
    {
        /// <summary>
        /// Itens não excluídos.
        /// </summary>
        public static IEnumerable<ITENSPEDIDO> Listar(this IEnumerable<ITENSPEDIDO> itens)
            => itens.Where(r => r.DATADELETE == null);

        /// <summary>
        /// Built on the DbSet rather than an in-memory sequence, so the filter becomes SQL and only
        /// the order's live items are read.
        /// </summary>
        public static IQueryable<ITENSPEDIDO> ListarPorPedido(this DbSet<ITENSPEDIDO> itens, int codPedido)
            => itens.Where(r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null);

        /// <summary>
        /// Itens da cozinha ainda não produzidos.
        /// </summary>
        public static IQueryable<ITENSPEDIDO> ListarCozinhaProducao(this DbSet<ITENSPEDIDO> itens, int codCozinha)
            => itens.Include(r => r.PEDIDOS)
                .Where(r => r.DATADELETE == null && r.DATAHORAPRODUZIDO == null && r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == codCozinha)
                .OrderBy(r => r.DATAHORACADASTRO);

        /// <summary>
        /// Itens da cozinha produzidos e ainda não entregues, cadastrados nas últimas horas.
        /// </summary>
        public static IQueryable<ITENSPEDIDO> ListarCozinhaEntrega(this DbSet<ITENSPEDIDO> itens, int codCozinha, int limiteHoras)
        {
            // The window counts back from the local clock: with limiteHoras 4 at 20:00, only items
            // registered from 16:00 on are listed.
            var dataInicial = DateTime.Now.AddHours(-limiteHoras);
            // Include loads each item's order in the same query, so reading PEDIDOS afterwards
            // needs no extra round trip; the oldest produced item comes first.
            return itens.Include(r => r.PEDIDOS)
                .Where(r => r.DATADELETE == null && r.DATAHORAPRODUZIDO != null && r.DATAHORAENTREGUE == null
                    && r.DATAHORACADASTRO >= dataInicial && r.PRODUTODETALHE.PRODUTOS.CODIGOCOZINHA == codCozinha)
                .OrderBy(r => r.DATAHORAPRODUZIDO);
        }

        /// <summary>
        /// Find checks the context's tracked entities before the database; for an unknown code it
        /// returns null and the stamp then throws NullReferenceException.
        /// </summary>
        public static void MarcarProduzido(this DbSet<ITENSPEDIDO> itens, int codItemPedido, int codColaborador)
            => itens.Find(codItemPedido).MarcarProduzido(codColaborador);

        public static void MarcarEntregue(this DbSet<ITENSPEDIDO> itens, int codItemPedido, int codColaborador)
            => itens.Find(codItemPedido).MarcarEntregue(codColaborador);

        /// <summary>
        /// Overwrites any earlier stamp, so callers that must keep the first one filter on
        /// DATAHORAPRODUZIDO == null before calling, as the order-wide mark does.
        /// </summary>
        internal static void MarcarProduzido(this ITENSPEDIDO item, int codColaborador)
        {
            // DateTime.Now is this machine's clock, not the database server's.
            item.DATAHORAPRODUZIDO = DateTime.Now;
            item.CODIGOCOLABORADORPRODUZIDO = codColaborador;
        }

        internal static void MarcarEntregue(this ITENSPEDIDO item, int codColaborador)
        {
            item.DATAHORAENTREGUE = DateTime.Now;
            item.CODIGOCOLABORADORENTREGUE = codColaborador;
        }

        /// <summary>
        /// Itens anteriores do pedido com o mesmo produto, ainda sem promoção, para a promoção de
        /// item grátis.
        /// </summary>
        public static IEnumerable<ITENSPEDIDO> ListarItensAnterioresParaPromocaoItemGratis(this DbSet<ITENSPEDIDO> itens, int codPedido, int codProdutoDetalhe)
            => itens.Where(r => r.CODIGOPEDIDO == codPedido && r.DATADELETE == null && r.CODIGOPROMOCAO == null
                    && r.CODIGOPRODUTODETALHE == codProdutoDetalhe && r.QUANTIDADE > 0)
                .OrderBy(r => r.CODIGO)
                .ToList();

        /// <summary>
        /// Como a anterior para itens fracionados: outros itens do pedido com o mesmo tamanho que
        /// ainda não entraram nesta promoção.
        /// </summary>
        public static IEnumerable<ITENSPEDIDO> ListarItensAnterioresParaPromocaoItemGratisFracionado(this DbSet<ITENSPEDIDO> itens, int codPedido, int codItem, int? codProdutoTamanho, int codPromocao, decimal? quantidadePromocional)
            => itens.Where(r => r.CODIGOPEDIDO == codPedido && r.CODIGO != codItem && r.DATADELETE == null
                    && r.CODIGOPROMOCAO != codPromocao && r.QUANTIDADE > 0 && r.PRODUTODETALHE.CODIGOPRODUTOTAMANHO == codProdutoTamanho)
                .OrderBy(r => r.CODIGO)
                .ToList();
    }
}
