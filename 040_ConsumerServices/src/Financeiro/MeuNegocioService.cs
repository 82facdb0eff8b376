/*
 * Builds a financial overview for a closing-date range from three sums. The first is order revenue
 * split by order kind. The second is money received, split into order payments, payments of credit
 * accounts, and other income. The third is current-account credit and movement. RetornarVisaoGeral
 * filters the non-deleted orders once, then hands that query with a different Include to each
 * private builder. Each builder loads the orders, sums them, and adds direct queries on PAGAMENTOS
 * or CONTACORRENTE through the shared context. Every group reports its parts in Lista and their
 * total in Item.Valor.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.Financas;

using CALVONO.Common;
using CALVONO.Consumer.Data.Context;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.Financeiro
{
    public class MeuNegocioService
    {
        ConsumerContext db;

        DbService dbService;

        public MeuNegocioService(string connectionString)
        {
            db = new ConsumerContext(connectionString);
            Inicializar();
        }

        public MeuNegocioService(ConsumerContext context)
        {
            db = context;
            Inicializar();
        }

        private void Inicializar()
        {
            // The DbService shares the same context, with a null logger.
            dbService = new DbService(null, db);
        }

        public async Task<VisaoGeralDto> RetornarVisaoGeral(DateTime dataInicial, DateTime dataFinal)
        {
            var resultado = new VisaoGeralDto();

            // Both date bounds are inclusive and compare full date-times. If dataFinal is a
            // midnight value, orders closed later that same day fall outside the range. The query
            // is deferred, so each Include below runs as its own database round trip.
            var consultabase = db.PEDIDOS.Where(r => r.DATADELETE == null && r.DATAFECHAMENTO >= dataInicial && r.DATAFECHAMENTO <= dataFinal);

            var consultavendas = consultabase.Include("DELIVERY");
            // The builders are awaited one after another because a single Entity Framework context
            // cannot run two asynchronous queries at once.
            resultado.FaturamentoTipoPedido = await ObterPedidosPorTipo(consultavendas);

            var consultarecebimentos = consultabase.Include("PAGAMENTOS");
            resultado.Recebimentos = await ObterRecebimentos(consultarecebimentos, dataInicial, dataFinal);

            var consultafiado = consultabase.Include("CONTACORRENTE");
            resultado.Fiado = await ObterFiados(consultafiado, dataInicial, dataFinal);

            return resultado;
        }

        private async Task<GrupoDescricaoValor<decimal>> ObterPedidosPorTipo(IQueryable<CALVONO.Consumer.Data.Entities.PEDIDOS> consulta)
        {
            DescricaoValor<decimal> pedidoscaixa = new DescricaoValor<decimal>
            {
                Descricao = EnumHelper.GetDescription(PedidosTipo.Caixa),
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> pedidosbalcao = new DescricaoValor<decimal>
            {
                Descricao = EnumHelper.GetDescription(PedidosTipo.Balcao),
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> pedidosdelivery = new DescricaoValor<decimal>
            {
                Descricao = EnumHelper.GetDescription(PedidosTipo.Delivery_MeldaNia),
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> pedidosmesascomandas = new DescricaoValor<decimal>
            {
                Descricao = EnumHelper.GetDescription(PedidosTipo.Pedido),
                Valor = decimal.Zero
            };

            // All matching orders are loaded into memory, and the split by kind is done in the
            // loop below.
            var lista = await consulta.ToListAsync();

            // The NUMERO value picks the bucket: -2 is cashier, -1 is counter, and 0 with a
            // DELIVERY row is delivery. Everything else, including 0 without a delivery row,
            // counts as tables and tabs. Each order adds items plus service plus delivery fee
            // minus discount; for example, 50 + 5 + 8 - 3 adds 60.
            foreach (var registro in lista)
            {
                if (registro.NUMERO == -2)
                    pedidoscaixa.Valor += registro.VALORTOTALITENS.ToDecimal() + registro.TOTALSERVICO.ToDecimal() + registro.VALORENTREGA.ToDecimal() - registro.TOTALDESCONTO.ToDecimal();
                else if (registro.NUMERO == -1)
                    pedidosbalcao.Valor += registro.VALORTOTALITENS.ToDecimal() + registro.TOTALSERVICO.ToDecimal() + registro.VALORENTREGA.ToDecimal() - registro.TOTALDESCONTO.ToDecimal();
                else if (registro.NUMERO == 0 && registro.DELIVERY != null)
                    pedidosdelivery.Valor += registro.VALORTOTALITENS.ToDecimal() + registro.TOTALSERVICO.ToDecimal() + registro.VALORENTREGA.ToDecimal() - registro.TOTALDESCONTO.ToDecimal();
                else
                    pedidosmesascomandas.Valor += registro.VALORTOTALITENS.ToDecimal() + registro.TOTALSERVICO.ToDecimal() + registro.VALORENTREGA.ToDecimal() - registro.TOTALDESCONTO.ToDecimal();
            }

            GrupoDescricaoValor<decimal> grupo = new GrupoDescricaoValor<decimal> { Item = new DescricaoValor<decimal> { Descricao = "Faturamento por Tipo do Pedido" } };
            grupo.Lista = new List<DescricaoValor<decimal>> { pedidoscaixa, pedidosbalcao, pedidosdelivery, pedidosmesascomandas };
            // The group total is the sum of the four buckets, so every loaded order is counted
            // exactly once.
            grupo.Item.Valor = grupo.Lista.Sum(r => r.Valor);

            return grupo;
        }

        private async Task<GrupoDescricaoValor<decimal>> ObterRecebimentos(IQueryable<CALVONO.Consumer.Data.Entities.PEDIDOS> consulta, DateTime dataInicial, DateTime dataFinal)
        {
            DescricaoValor<decimal> pgtopedidos = new DescricaoValor<decimal>
            {
                Descricao = "Pedidos",
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> pgtofiados = new DescricaoValor<decimal>
            {
                Descricao = "Fiados",
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> pgtooutrasrec = new DescricaoValor<decimal>
            {
                Descricao = "Outras Receitas / Receitas Avulsas",
                Valor = decimal.Zero
            };

            var lista = await consulta.ToListAsync();

            foreach (var registro in lista)
            {
                // Only each order's payment rows without a delete date are summed. This sum runs
                // in memory on the included PAGAMENTOS collection.
                var valorPrevisto = registro.PAGAMENTOS.Where(r => !r.DATADELETE.HasValue).Sum(r => r.VALOR);
                pgtopedidos.Valor += valorPrevisto.GetValueOrDefault();
            }

            // This counts payments with no order, paid within the range, and in the
            // RecebimentoFiado category. The query runs synchronously against the database, and an
            // empty SQL SUM comes back null, which GetValueOrDefault turns into 0.
            pgtofiados.Valor = db.PAGAMENTOS.Where(r => r.DATADELETE == null && r.CODIGOPEDIDO == null && r.DATAPAGAMENTO >= dataInicial && r.DATAPAGAMENTO <= dataFinal && r.CODIGOCATEGORIACONTAS == CategoriaContas.RecebimentoFiado).Sum(r => r.VALOR).GetValueOrDefault();

            // This applies the same filter with the category reversed, so every order-less payment
            // in the range lands in exactly one of these two sums.
            pgtooutrasrec.Valor = db.PAGAMENTOS.Where(r => r.DATADELETE == null && r.CODIGOPEDIDO == null && r.DATAPAGAMENTO >= dataInicial && r.DATAPAGAMENTO <= dataFinal && r.CODIGOCATEGORIACONTAS != CategoriaContas.RecebimentoFiado).Sum(r => r.VALOR).GetValueOrDefault();

            GrupoDescricaoValor<decimal> grupo = new GrupoDescricaoValor<decimal> { Item = new DescricaoValor<decimal> { Descricao = "Faturamento (recebimentos)" } };
            grupo.Lista = new List<DescricaoValor<decimal>> { pgtopedidos, pgtofiados, pgtooutrasrec };
            grupo.Item.Valor = grupo.Lista.Sum(r => r.Valor);

            return grupo;
        }

        private async Task<GrupoDescricaoValor<decimal>> ObterFiados(IQueryable<CALVONO.Consumer.Data.Entities.PEDIDOS> consulta, DateTime dataInicial, DateTime dataFinal)
        {
            decimal? total;
            total = null;
            DescricaoValor<decimal> fientrada = new DescricaoValor<decimal>
            {
                Descricao = "Entrada",
                Valor = decimal.Zero
            };
            DescricaoValor<decimal> fipagamentos = new DescricaoValor<decimal>
            {
                Descricao = "Pagamentos",
                Valor = decimal.Zero
            };

            var lista = await consulta.ToListAsync();

            foreach (var registro in lista)
            {
                // For each order, this sums the credits of its current-account rows that have no
                // CODIGOCONTAESTORNADA. The variable total is reused and overwritten on every
                // pass, so only the running fientrada.Valor accumulates.
                total = registro.CONTACORRENTE.Where(r => !r.CODIGOCONTAESTORNADA.HasValue).Sum(r => r.CREDITO);
                fientrada.Valor += total.GetValueOrDefault();
            }

            // Debits and credits are added together, not netted. A sum that is null (no values)
            // counts as 0.
            total = db.CONTACORRENTE.Where(r => r.CODIGOPEDIDO == null && r.DATAHORA >= dataInicial && r.DATAHORA <= dataFinal).Sum(r => r.DEBITO).GetValueOrDefault() +
                db.CONTACORRENTE.Where(r => r.CODIGOPEDIDO == null && r.DATAHORA >= dataInicial && r.DATAHORA <= dataFinal).Sum(r => r.CREDITO).GetValueOrDefault();
            // The value was already unwrapped above, so this only converts it from decimal? to
            // decimal.
            fipagamentos.Valor = total.GetValueOrDefault();

            GrupoDescricaoValor<decimal> grupo = new GrupoDescricaoValor<decimal> { Item = new DescricaoValor<decimal> { Descricao = "Conta Corrente (fiado)" } };
            grupo.Lista = new List<DescricaoValor<decimal>> { fientrada, fipagamentos };
            // The group total is the in-order credit plus the order-less movement computed above.
            grupo.Item.Valor = grupo.Lista.Sum(r => r.Valor);

            return grupo;
        }
    }
}
