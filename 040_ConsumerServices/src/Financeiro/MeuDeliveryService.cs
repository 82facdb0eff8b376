/*
 * Builds the figures of a delivery dashboard from a Firebird database. The figures are order
 * cards, payment-method shares, weekday and two-hour activity, preparation and delivery times,
 * courier, modality and region breakdowns, and product and customer rankings. Every public method
 * takes a period on PEDIDOS.DATAABERTURA plus an optional provider and delivery type. It appends
 * SQL filters and FbParameter values to a raw query, runs it with Db.Database.SqlQuery, and then
 * aggregates the rows in memory with LINQ. GetAnaliseTemporal and GetTempoEntrega pass one row
 * list to private Processar helpers, each filling its own part of the result. The two ranking
 * methods keep their rows in instance fields keyed by filter, and deleted orders are left out
 * everywhere except in GetCards, which counts them as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Services.Financas.MeuDelivery;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions;
using FirebirdSql.Data.FirebirdClient;
using static CALVONO.Common.EnumHelper;
using static CALVONO.Common.Helper;

namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// The ranking caches live in instance fields, so they only help when the same instance serves
    /// repeated calls; a new instance starts with empty caches and queries on its first ranking
    /// call.
    /// </summary>
    public class MeuDeliveryService : ServiceContext
    {
        /// <summary>
        /// Cached lists of this instance, each with the filter it was read with. A call with another
        /// period, provider or delivery type reads them again, as does forcarAtualizacao = true;
        /// category, ordering and top count are applied to the cached rows.
        /// </summary>
        List<ProdutoVenda> produtos;
        List<ClienteInfo> clientes;
        /// <summary>
        /// Each tuple holds start, end, provider and delivery type in that order. Tuple.Equals
        /// compares the four components, so two calls with the same period and filters match and
        /// reuse the cached rows.
        /// </summary>
        Tuple<DateTime, DateTime, int?, CALVONO.Common.EntregaTipos?> filtroProdutos, filtroClientes;

        public MeuDeliveryService() : base() { }

        /// <summary>
        /// Returns order counts, revenue, cancellations, discounts, ticket average and a
        /// per-channel split for delivery orders opened in the period. It reads one row per order
        /// and does all the aggregation in memory.
        /// </summary>
        public CardsPainel GetCards(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            var resultado = new CardsPainel();

            // The query has no DATADELETE filter, so deleted orders come back flagged by CANCELADO
            // = 1. PROVIDER is the hub provider name when the order has an integration link;
            // otherwise origin 5 or 6 gives 'MeldaNia' and any other origin gives 'Venda Direta'.
            var query = $@"SELECT P.CODIGO, 
                                  P.VALORTOTAL, 
                                  COALESCE(DHP.NAME, IIF(P.CODIGOPEDIDOORIGEM IN (5,6), 'MeldaNia', 'Venda Direta')) AS PROVIDER,
                                  P.TOTALDESCONTO,
                                  CASE WHEN P.DATADELETE IS NOT NULL THEN 1 ELSE 0 END AS CANCELADO
                             FROM PEDIDOS P
                             JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
                             LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
                             LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
                             LEFT JOIN DELIVERYHUBPROVIDER DHP ON DHP.ID = OI.PROVIDERORIGIN
                            WHERE P.DATAABERTURA BETWEEN @dataInicial AND @dataFinal";

            // BETWEEN includes both ends, so with dataFinal at 00:00 of a day, orders opened later
            // that same day are not returned.
            var parametrosConsulta = new List<FbParameter>() {
                new FbParameter("@dataInicial", dataInicial),
                new FbParameter("@dataFinal", dataFinal)
            };

            // Provider codes 0 and 6 are matched on PEDIDOS.CODIGOPEDIDOORIGEM, since the SELECT
            // labels those orders 'Venda Direta' and 'MeldaNia' without a hub provider. Any other
            // code is matched against ORDERINTEGRATION.PROVIDERORIGIN, which excludes orders that
            // have no integration link.
            if (provider.HasValue)
            {
                bool aplicou = false;
                switch ((int)provider) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                    parametrosConsulta.Add(new FbParameter("@provider", provider));
                }
            }
            // The delivery type enum is sent as its numeric value and compared with
            // DELIVERY.CODIGOTIPOENTREGA.
            if (tipoentrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
                parametrosConsulta.Add(new FbParameter("@tipoEntrega", (short)(int)tipoentrega));
            }

            var pedidos = Db.Database.SqlQuery<PedidoDelivery>(query, parametrosConsulta.ToArray()).ToList();

            // With no rows at all, the freshly created result is returned without any of the
            // fields below being set.
            if (!pedidos.Any()) return resultado;

            // Cancelled orders are dropped from revenue, count, discounts, channel split and
            // ticket; only QtdePedidosCancelados looks at them.
            var pedidosValidos = pedidos.Where(p => !p.Cancelado).ToList();

            var valorTotalFaturado = pedidosValidos.Sum(p => p.ValorTotal.GetValueOrDefault());
            var totalPedidos = pedidosValidos.Count;

            resultado.QtdePedidosDelivery = totalPedidos;
            resultado.ValorTotalFaturado = valorTotalFaturado;
            resultado.QtdePedidosCancelados = pedidos.Count(p => p.Cancelado);
            // Null discounts count as 0, so an order without a discount value still counts as a
            // valid order but adds nothing here.
            resultado.TotalDescontos = pedidos.Where(p => !p.Cancelado).Sum(p => p.TotalDesconto.GetValueOrDefault());

            // Each channel's shares are taken against the valid totals. For example, channels with
            // 300 and 100 out of 400 in revenue get 75 and 25 percent of value. With 6 and 2 of 8
            // orders they get 75 and 25 percent of quantity.
            var pedidosPorCanal = pedidosValidos
                .GroupBy(p => p.Provider)
                .Select(g => new {
                    Canal = g.Key,
                    Info = new CanalInfo
                    {
                        QuantidadePedidos = g.Count(),
                        ValorTotal = g.Sum(p => p.ValorTotal),
                        PercentualValor = valorTotalFaturado > 0 ? (g.Sum(p => p.ValorTotal.GetValueOrDefault()) / valorTotalFaturado) * 100 : 0,
                        PercentualQuantidade = totalPedidos > 0 ? ((decimal)g.Count() / totalPedidos) * 100 : 0
                    }
                })
                .OrderByDescending(x => x.Info.ValorTotal);

            // Keys are the PROVIDER labels from the query, one per group, so no key repeats.
            resultado.PedidosPorCanal = pedidosPorCanal.ToDictionary(
                x => x.Canal,
                x => x.Info
            );

            // Average ticket over valid orders only: 400 in revenue across 8 orders gives 50.
            resultado.TicketMedio = totalPedidos > 0 ? valorTotalFaturado / totalPedidos : 0;

            return resultado;
        }

        /// <summary>
        /// Sums payments by payment method for delivery orders in the period and gives each
        /// method's share of the grand total.
        /// </summary>
        public FormaPagamentoPainel GetFormaPagamento(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            // Multiplier that turns each method's fraction of the total into a percentage.
            int percentualBase = 100;

            // The inner join on PAGAMENTOS keeps only orders that have payments. An order paid
            // with two methods adds each payment to its own method. Deleted orders and deleted
            // payments are both excluded.
            var query = $@"SELECT SUM(PG.VALOR) AS VALORTOTAL, 
                                  FP.DESCRICAO AS FORMAPAGAMENTO
                             FROM PEDIDOS P
                             JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
                             LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
                             LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
                             JOIN PAGAMENTOS PG ON PG.CODIGOPEDIDO = P.CODIGO
                             JOIN FORMASPAGAMENTO FP ON FP.CODIGO = PG.CODIGOFORMAPAGAMENTO
                            WHERE P.DATAABERTURA BETWEEN @dataInicial AND @dataFinal
                              AND P.DATADELETE IS NULL
                              AND PG.DATADELETE IS NULL";

            var parametrosConsulta = new List<FbParameter>() {
                new FbParameter("@dataInicial", dataInicial),
                new FbParameter("@dataFinal", dataFinal)
            };

            if (provider.HasValue)
            {
                bool aplicou = false;
                switch ((int)provider) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                    parametrosConsulta.Add(new FbParameter("@provider", provider));
                }
            }
            if (tipoentrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
                parametrosConsulta.Add(new FbParameter("@tipoEntrega", (short)(int)tipoentrega));
            }

            // Grouping by description merges methods that share the same DESCRICAO into one row.
            query += " GROUP BY FP.DESCRICAO ";
            query += " ORDER BY VALORTOTAL DESC";

            // The grand total is the sum of the grouped rows; Sum over nullable decimals skips
            // null values.
            var dadosBrutos = Db.Database.SqlQuery<FormaPagamentoResult>(query, parametrosConsulta.ToArray()).ToList();
            var valorTotalGeral = dadosBrutos.Sum(r => r.ValorTotal);

            var resultado = new FormaPagamentoPainel { ValorTotalGeral = valorTotalGeral };

            foreach (var detalhe in dadosBrutos)
            {
                // A method with 600 out of a grand total of 1000 gets 600 / 1000 * 100 = 60. When
                // the total is 0 every method gets 0 instead of a division by zero.
                var percentual = valorTotalGeral > 0
                    ? (detalhe.ValorTotal.GetValueOrDefault() / valorTotalGeral) * percentualBase
                    : 0;

                // Add throws if a key repeats. The rows come from GROUP BY FP.DESCRICAO, so each
                // description appears once.
                resultado.DetalhesPorFormaPagamento.Add(
                    detalhe.FormaPagamento,
                    new FormaPagamentoInfo
                    {
                        ValorTotal = detalhe.ValorTotal,
                        PercentualValor = percentual
                    }
                );
            }

            return resultado;
        }

        /// <summary>
        /// Counts non-deleted delivery orders by weekday and by two-hour band. It returns an empty
        /// result when the period has no orders.
        /// </summary>
        public AnaliseTemporalPainel GetAnaliseTemporal(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            var resultado = new AnaliseTemporalPainel();

            var pedidos = ObterPedidosCompletos(dataInicial, dataFinal, provider, tipoentrega);
            if (!pedidos.Any()) return resultado;

            // ProcessarDiaSemana must run first because it sets TotalDiasComVendas, which
            // ProcessarHorarios reads for the best band's incidence percentage.
            ProcessarDiaSemana(pedidos, resultado);
            ProcessarHorarios(pedidos, resultado);

            return resultado;
        }

        /// <summary>
        /// Reads one row per order with its weekday name and two-hour band already worked out in
        /// SQL, then normalises those fields.
        /// </summary>
        private List<PedidoHorario> ObterPedidosCompletos(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            // EXTRACT(WEEKDAY) counts Sunday as 0, hence the mapping. With integer division an
            // order opened at 13:40 gives 13/2*2 = 12 as HORAINICIO and 14 as HORAFIM, so it falls
            // in the 12-14 band.
            var query = $@"SELECT P.CODIGO,
                                  P.VALORTOTAL,
                                  P.DATAABERTURA AS DATA,
                                  CASE EXTRACT(WEEKDAY FROM P.DATAABERTURA)
                                    WHEN 0 THEN 'Domingo'
                                    WHEN 1 THEN 'Segunda'
                                    WHEN 2 THEN 'Terça'
                                    WHEN 3 THEN 'Quarta'
                                    WHEN 4 THEN 'Quinta'
                                    WHEN 5 THEN 'Sexta'
                                    WHEN 6 THEN 'Sábado'
                                  END AS NOMEDIA,
                                  FLOOR(EXTRACT(HOUR FROM P.DATAABERTURA)/2*2) AS HORAINICIO,
                                  FLOOR(EXTRACT(HOUR FROM P.DATAABERTURA)/2*2)+2 AS HORAFIM                      
                             FROM PEDIDOS P
                             JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
                             LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
                             LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
                            WHERE P.DATAABERTURA BETWEEN @dataInicial AND @dataFinal
                              AND P.DATADELETE IS NULL";

            var parametrosConsulta = new List<FbParameter>() {
                new FbParameter("@dataInicial", dataInicial),
                new FbParameter("@dataFinal", dataFinal)
            };

            if (provider.HasValue)
            {
                bool aplicou = false;
                switch ((int)provider) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                    parametrosConsulta.Add(new FbParameter("@provider", provider));
                }
            }
            if (tipoentrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
                parametrosConsulta.Add(new FbParameter("@tipoEntrega", (short)(int)tipoentrega));
            }

            // The rows map onto PedidoHorario by column name.
            var pedidos = Db.Database.SqlQuery<PedidoHorario>(query, parametrosConsulta.ToArray()).ToList();

            // When SQL gives no weekday name, the pt-BR long day name of Data is used instead.
            // Hours are then clamped so that HoraInicio stays within 0..22 and HoraFim within
            // 2..24.
            foreach (var pedido in pedidos)
            {
                pedido.NomeDia = pedido.NomeDia ?? pedido.Data.ToString("dddd", new System.Globalization.CultureInfo("pt-BR"));
                pedido.HoraInicio = pedido.HoraInicio < 0 ? 0 : (pedido.HoraInicio > 22 ? 22 : pedido.HoraInicio);
                pedido.HoraFim = pedido.HoraFim < 2 ? 2 : (pedido.HoraFim > 24 ? 24 : pedido.HoraFim);
            }

            return pedidos;
        }

        /// <summary>
        /// Fills the overall totals, one entry per weekday that has orders, and the weekday with
        /// the most orders.
        /// </summary>
        private void ProcessarDiaSemana(List<PedidoHorario> pedidos, AnaliseTemporalPainel resultado)
        {
            resultado.TotalGeralPedidos = pedidos.Count;
            resultado.TotalGeralValor = pedidos.Sum(p => p.ValorTotal);
            // Distinct calendar dates, so 5 orders on the same day count as 1 day with sales.
            resultado.TotalDiasComVendas = pedidos.Select(p => p.Data.Date).Distinct().Count();

            // Fixes Monday as 1 through Sunday as 7, giving a Monday-first order instead of the
            // Sunday-first numbering used in the SQL.
            var ordemDias = new Dictionary<string, int>
            {
                {"Segunda", 1}, {"Terça", 2}, {"Quarta", 3},
                {"Quinta", 4}, {"Sexta", 5}, {"Sábado", 6}, {"Domingo", 7}
            };

            // The name is trimmed before the lookup in ordemDias, while the untrimmed name stays
            // as the key. DiasComPedido counts distinct dates, so three Mondays with orders give
            // 3.
            var estatisticasPorDia = pedidos
                .GroupBy(p => p.NomeDia)
                .Select(g => new
                {
                    NomeDia = g.Key,
                    OrderDia = ordemDias[g.Key.Trim()],
                    TotalPedidos = g.Count(),
                    ValorTotal = g.Sum(p => p.ValorTotal),
                    DiasComPedido = g.Select(p => p.Data.Date).Distinct().Count()
                })
                .OrderBy(d => d.OrderDia)
                .ToList();

            // The indexer overwrites rather than throws, so a repeated name keeps the last entry.
            foreach (var dia in estatisticasPorDia)
            {
                resultado.PedidosPorDia[dia.NomeDia] = new DiaSemanaInfo
                {
                    OrderDia = dia.OrderDia,
                    TotalPedidos = dia.TotalPedidos,
                    ValorTotal = dia.ValorTotal,
                    DiasComVendas = dia.DiasComPedido
                };
            }

            // OrderByDescending is stable, so when two days tie on order count the one earlier in
            // the Monday-first order wins. The list is not empty because the caller returned early
            // on no orders.
            var melhorDia = estatisticasPorDia.OrderByDescending(p => p.TotalPedidos).First();
            resultado.MelhorDia = new MelhorDiaInfo
            {
                Dia = melhorDia.NomeDia,
                TotalPedidos = melhorDia.TotalPedidos,
                TotalValor = melhorDia.ValorTotal,
                DiasComIncidencia = melhorDia.DiasComPedido
            };
        }

        /// <summary>
        /// Fills one entry per two-hour band and picks the band with the most orders.
        /// </summary>
        private void ProcessarHorarios(List<PedidoHorario> pedidos, AnaliseTemporalPainel resultado)
        {
            if (pedidos == null || pedidos.Count == 0)
                return;

            // Keys are zero-padded, such as "08-10", so sorting the strings puts the bands in hour
            // order; without padding "8-10" would sort after "12-14". The range filter matches
            // every row after the clamping done in ObterPedidosCompletos.
            var estatisticasPorFaixa = pedidos
                .Where(p => p.HoraInicio >= 0 && p.HoraFim <= 24)
                .GroupBy(p => $"{p.HoraInicio:00}-{p.HoraFim:00}")
                .Select(g => new
                {
                    FaixaHoraria = g.Key,
                    TotalPedidos = g.Count(),
                    ValorTotal = g.Sum(p => p.ValorTotal),
                    DiasComPedido = g.Select(p => p.Data.Date).Distinct().Count()
                })
                .OrderBy(h => h.FaixaHoraria)
                .ToList();

            // Averages are per day that had orders in the band. For example, 12 orders worth 600
            // spread over 4 dates give MediaPedidos 3 and MediaValor 150.
            foreach (var horario in estatisticasPorFaixa)
            {
                resultado.PedidosPorHorario[horario.FaixaHoraria] = new HorarioInfo
                {
                    TotalPedidos = horario.TotalPedidos,
                    ValorTotal = horario.ValorTotal,
                    DiasComVendas = horario.DiasComPedido,
                    MediaPedidos = horario.DiasComPedido > 0 ? (decimal)horario.TotalPedidos / horario.DiasComPedido : 0,
                    MediaValor = horario.DiasComPedido > 0 ? horario.ValorTotal.GetValueOrDefault() / horario.DiasComPedido : 0
                };
            }

            // Ties on order count go to the band that sorts first, as the ordering is stable.
            var melhorHorario = estatisticasPorFaixa.OrderByDescending(p => p.TotalPedidos).First();
            // PercentualIncidencia is the share of all days with sales on which this band had
            // orders. For example, 4 of 10 days gives 40.
            resultado.MelhorHorario = new MelhorHorarioInfo
            {
                FaixaHoraria = melhorHorario.FaixaHoraria,
                TotalPedidos = melhorHorario.TotalPedidos,
                TotalValor = melhorHorario.ValorTotal,
                DiasComIncidencia = melhorHorario.DiasComPedido,
                PercentualIncidencia = resultado.TotalDiasComVendas > 0 ? (decimal)melhorHorario.DiasComPedido / resultado.TotalDiasComVendas * 100 : 0,
                MediaPedidosPorDia = melhorHorario.DiasComPedido > 0 ? (decimal)melhorHorario.TotalPedidos / melhorHorario.DiasComPedido : 0
            };
        }

        /// <summary>
        /// Measures preparation, delivery and total times and breaks orders down by courier,
        /// modality and fee region. It returns an empty result when no orders match.
        /// </summary>
        public TempoEntregaPainel GetTempoEntrega(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            var resultado = new TempoEntregaPainel();

            var pedidos = ObterPedidosComTempos(dataInicial, dataFinal, provider, tipoentrega);
            if (pedidos == null || !pedidos.Any()) return resultado;

            // Each helper writes its own fields of resultado from the same list, so their order
            // does not affect the outcome.
            ProcessarTemposPreparo(pedidos, resultado);
            ProcessarEntregadores(pedidos, resultado);
            ProcessarModalidades(pedidos, resultado);
            ProcessarRegioes(pedidos, resultado);

            return resultado;
        }

        /// <summary>
        /// Reads one row per non-deleted delivery order with its status timestamps, delivery type,
        /// fee and values.
        /// </summary>
        private List<PedidoTempoEntrega> ObterPedidosComTempos(DateTime dataInicial, DateTime dataFinal, short? provider, CALVONO.Common.EntregaTipos? tipoentrega)
        {
            // The courier name comes from CONTATOS through PEDIDOS.CODIGOCOLABORADOR, and the
            // region is the delivery fee description. Missing matches become 'Sem entregador' and
            // 'Sem taxa'.
            var query = $@"SELECT P.CODIGO, 
                                  COALESCE(C.NOME, 'Sem entregador') AS ENTREGADOR,
                                  P.DATAABERTURA,
                                  D.PREPAROINICIADOEM, 
                                  D.PRONTOPARARETIRADAEM, 
                                  D.SAIUENTREGAEM, 
                                  D.ENTREGUEEM,
                                  P.DATAFECHAMENTO,
                                  D.CODIGOTIPOENTREGA,
                                  D.CODIGOTAXAENTREGA,
                                  COALESCE(T.DESCRICAO, 'Sem taxa') AS DESCRICAOTAXAENTREGA,
                                  P.VALORENTREGA,
                                  P.VALORTOTAL
                             FROM PEDIDOS P
                             JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
                             LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
                             LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
                             LEFT JOIN CONTATOS C ON C.CODIGO = P.CODIGOCOLABORADOR
                             LEFT JOIN TAXAENTREGA T ON T.CODIGO = D.CODIGOTAXAENTREGA
                            WHERE P.DATAABERTURA BETWEEN @dataInicial AND @dataFinal
                              AND P.DATADELETE IS NULL";

            var parametrosConsulta = new List<FbParameter>() {
                new FbParameter("@dataInicial", dataInicial),
                new FbParameter("@dataFinal", dataFinal)
            };

            if (provider.HasValue)
            {
                bool aplicou = false;
                switch ((int)provider) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                    parametrosConsulta.Add(new FbParameter("@provider", provider));
                }
            }
            if (tipoentrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
                parametrosConsulta.Add(new FbParameter("@tipoEntrega", (short)(int)tipoentrega));
            }
            
            return Db.Database.SqlQuery<PedidoTempoEntrega>(query, parametrosConsulta.ToArray()).ToList();
        }

        /// <summary>
        /// All intervals are measured in seconds and averaged, and intervals of zero or less are
        /// discarded. Each average is 0 when no interval qualifies.
        /// </summary>
        private void ProcessarTemposPreparo(List<PedidoTempoEntrega> pedidos, TempoEntregaPainel resultado)
        {
            // Only orders whose preparation has started take part in the wait, preparation and
            // total time figures.
            var temposPreparo = pedidos
                .Where(p => p.PreparoIniciadoEm.HasValue)
                .ToList();

            // Wait from order opening to preparation start. An order opened at 12:00 and started
            // at 12:05 gives 300 seconds.
            var temposAtePreparo = temposPreparo
                .Where(p => p.PreparoIniciadoEm.HasValue)
                .Select(p => (p.PreparoIniciadoEm.Value - p.DataAbertura.Value).TotalSeconds)
                .Where(t => t > 0)
                .ToList();

            // The double average is turned into an int with the ToInt32 helper.
            resultado.TempoMedioAtePreparo = temposAtePreparo.Any() ? temposAtePreparo.Average().ToInt32() : 0;

            var temposPreparoTotal = new List<double>();

            // Delivery types 2 and 3 end preparation at ProntoParaRetiradaEm, and every other type
            // ends it at SaiuEntregaEm. A start at 12:05 and a departure at 12:25 gives 1200
            // seconds.
            foreach (var pedido in temposPreparo)
            {
                if (pedido.CodigoTipoEntrega == 2 || pedido.CodigoTipoEntrega == 3)
                {
                    if (pedido.ProntoParaRetiradaEm.HasValue)
                    {
                        if (pedido.PreparoIniciadoEm.HasValue)
                        {
                            var tempoPreparo = (pedido.ProntoParaRetiradaEm.Value - pedido.PreparoIniciadoEm.Value).TotalSeconds;
                            if (tempoPreparo > 0) temposPreparoTotal.Add(tempoPreparo);
                        }
                    }
                }
                else 
                {
                    if (pedido.SaiuEntregaEm.HasValue)
                    {
                        if (pedido.PreparoIniciadoEm.HasValue)
                        {
                            var tempoPreparo = (pedido.SaiuEntregaEm.Value - pedido.PreparoIniciadoEm.Value).TotalSeconds;
                            if (tempoPreparo > 0) temposPreparoTotal.Add(tempoPreparo);
                        }
                    }
                }
            }

            resultado.TempoMedioPreparo = temposPreparoTotal.Any() ? temposPreparoTotal.Average().ToInt32() : 0;

            // Transit time is measured only for delivery type 1, from leaving to being delivered,
            // and needs both timestamps.
            var temposEntrega = pedidos
                .Where(p => p.CodigoTipoEntrega == 1 && p.SaiuEntregaEm.HasValue && p.EntregueEm.HasValue)
                .Select(p => (p.EntregueEm.Value - p.SaiuEntregaEm.Value).TotalSeconds)
                .Where(t => t > 0)
                .ToList();

            resultado.TempoMedioEntrega = temposEntrega.Any() ? temposEntrega.Average().ToInt32() : 0;

            // Total time runs from opening to EntregueEm, or to ProntoParaRetiradaEm when the
            // order was not delivered. The filter ensures one of the two is set before the
            // fallback chain is read.
            var temposTotal = temposPreparo
                .Where(p => p.EntregueEm.HasValue || p.ProntoParaRetiradaEm.HasValue)
                .Select(p => ((p.EntregueEm ?? p.ProntoParaRetiradaEm ?? DateTime.Now) - p.DataAbertura.Value).TotalSeconds)
                .Where(t => t > 0)
                .ToList();

            resultado.TempoMedioTotal = temposTotal.Any() ? temposTotal.Average().ToInt32() : 0;
        }

        /// <summary>
        /// Groups every order of the list by courier name. Two contacts with the same name
        /// therefore share one entry.
        /// </summary>
        private void ProcessarEntregadores(List<PedidoTempoEntrega> pedidos, TempoEntregaPainel resultado)
        {
            resultado.PedidosPorEntregador = pedidos
                .GroupBy(p => p.Entregador ?? "Sem entregador")
                .ToDictionary(
                    g => g.Key,
                    g => new EntregadorInfo
                    {
                        QuantidadePedidos = g.Count(),
                        ValorTotal = g.Sum(p => p.ValorTotal)
                    }
                );
        }

        /// <summary>
        /// Groups by delivery type code and keys each group by the enum's description text.
        /// </summary>
        private void ProcessarModalidades(List<PedidoTempoEntrega> pedidos, TempoEntregaPainel resultado)
        {
            // Null ValorTotal and ValorEntrega count as 0 in the averages, while Sum skips nulls.
            resultado.PedidosPorModalidade = pedidos
                .GroupBy(p => p.CodigoTipoEntrega)
                .ToDictionary(
                    g => CALVONO.Common.EnumHelper.GetDescription((CALVONO.Common.EntregaTipos)(short)g.Key),
                    g => new ModalidadeInfo
                    {
                        QuantidadePedidos = g.Count(),
                        ValorTotal = g.Sum(p => p.ValorTotal),
                        MediaValorPedido = g.Average(p => p.ValorTotal.GetValueOrDefault()),
                        TotalTaxaEntrega = g.Sum(p => p.ValorEntrega)
                    }
                );
        }

        /// <summary>
        /// Groups by delivery fee description, with orders without a fee under 'Sem taxa'. Null fee
        /// values count as 0 in MediaTaxaEntrega.
        /// </summary>
        private void ProcessarRegioes(List<PedidoTempoEntrega> pedidos, TempoEntregaPainel resultado)
        {
            resultado.PedidosPorRegiao = pedidos
                .GroupBy(p => p.DescricaoTaxaEntrega)
                .ToDictionary(
                    g => g.Key,
                    g => new RegiaoInfo
                    {
                        QuantidadePedidos = g.Count(),
                        ValorTotal = g.Sum(p => p.ValorTotal),
                        MediaValorPedido = g.Average(p => p.ValorTotal.GetValueOrDefault()),
                        MediaTaxaEntrega = g.Average(p => p.ValorEntrega.GetValueOrDefault()),
                        TotalTaxaEntrega = g.Sum(p => p.ValorEntrega)
                    }
                );
        }

        /// <summary>
        /// Ranks products sold in the period. The query runs only when no rows are cached, when
        /// forcarAtualizacao is true, or when the period, provider or delivery type differ from the
        /// cached ones.
        /// </summary>
        public RankingProdutosPainel GetRankingProdutos(DateTime dataInicio, DateTime dataFim, int? provider, CALVONO.Common.EntregaTipos? tipoEntrega, OrdenacaoProdutos ordenacao, int? categoria, int quantidadeTop, bool forcarAtualizacao)
        {
            var resultado = new RankingProdutosPainel();

            var filtro = Tuple.Create(dataInicio, dataFim, provider, tipoEntrega);
            if (produtos == null || forcarAtualizacao || !filtro.Equals(filtroProdutos))
            {
                produtos = ObterDadosProdutosVendidos(dataInicio, dataFim, provider, tipoEntrega);            
                filtroProdutos = filtro;
            }

            // An empty result is returned when the period had no sales, whatever the category or
            // ordering.
            if (!produtos.Any()) return resultado;

            var produtosQuery = produtos.AsQueryable();

            // A null or zero categoria fails this test, so no category filter is applied.
            if (categoria > 0)
                produtosQuery = produtosQuery.Where(p => p.CodigoCategoria == categoria);

            // Both profit orderings leave out rows whose catalog cost is 0, since their profit and
            // margin are not meaningful; the default ordering ranks by quantity sold. A
            // quantidadeTop of 0 or less yields an empty list.
            switch (ordenacao)
            {
                case OrdenacaoProdutos.MAIS_LUCRATIVOS:
                    resultado.TopProdutos = produtosQuery.Where(p => p.PrecoCusto > 0).OrderByDescending(p => p.LucroLiquido).Take(quantidadeTop).ToList();
                    break;
                case OrdenacaoProdutos.MELHOR_MARGEM:
                    resultado.TopProdutos = produtosQuery.Where(p => p.PrecoCusto > 0).OrderByDescending(p => p.MargemLucro).Take(quantidadeTop).ToList();
                    break;
                default:
                    resultado.TopProdutos = produtosQuery.OrderByDescending(p => p.QuantidadeVendida).Take(quantidadeTop).ToList();
                    break;
            }

            // Totals cover every row left after the category filter, not only the top list.
            // Revenue here uses the catalog PrecoVenda, while LucroLiquido comes from the item
            // unit values. MargemMedia is an unweighted mean of row margins over rows with cost
            // above 0, and is 0 when there are none.
            resultado.ValorTotalVendido = produtosQuery.Select(p => p.QuantidadeVendida * p.PrecoVenda).DefaultIfEmpty(0).Sum();
            resultado.LucroTotal = produtosQuery.Select(p => p.LucroLiquido).DefaultIfEmpty(0).Sum();
            resultado.MargemMedia = produtosQuery.Where(p => p.PrecoCusto > 0).Select(p => p.MargemLucro).DefaultIfEmpty(0).Average();

            return resultado;
        }

        /// <summary>
        /// Reads one aggregated row per product and detail for the period. The rows are cached by
        /// GetRankingProdutos.
        /// </summary>
        List<ProdutoVenda> ObterDadosProdutosVendidos(DateTime dataInicio, DateTime dataFim, int? provider, CALVONO.Common.EntregaTipos? tipoEntrega)
        {
            // Each item row is counted in one branch. The first branch takes the price from
            // PRODUTODETALHE through CODIGOPRODUTODETALHE. The second takes items without a detail,
            // with the price from PRODUTOS through ITENSPEDIDO.CODIGOPRODUTO, and uses 0 as
            // CodigoProdutoDetalhe, so both branches group into separate rows. MargemLucro is
            // margin over revenue. For example, 10 units sold at 20 with a cost of 12 give (200 -
            // 120) / 200 * 100 = 40.00.
            var query = @"
        SELECT 
            p.Codigo,
            p.CodigoProdutoDetalhe,
            p.CodigoCategoria,
            p.Nome,
            p.PrecoCusto,
            p.PrecoVenda,
            SUM(p.QuantidadeVendida) AS QuantidadeVendida,
            SUM(p.LucroBruto) AS LucroBruto,
            SUM(p.LucroLiquido) AS LucroLiquido,
            CAST(
                CASE 
                    WHEN SUM(p.QuantidadeVendida * p.PrecoVenda) > 0 
                    THEN (SUM(p.QuantidadeVendida * p.PrecoVenda) - SUM(p.QuantidadeVendida * p.PrecoCusto)) / 
                         NULLIF(SUM(p.QuantidadeVendida * p.PrecoVenda), 0) * 100
                    ELSE 0 
                END AS NUMERIC(18,2)
            ) AS MargemLucro
        FROM (
            -- Subconsulta de produtos com detalhe
            SELECT
                PRODUTOS.CODIGO AS Codigo,
                PRODUTODETALHE.CODIGO AS CodigoProdutoDetalhe,
                PRODUTOS.CODIGOETIQUETA AS CodigoCategoria,
                IIF(PRODUTOTAMANHO.CODIGO > 0, 
                    PRODUTOS.NOME || ' ' || PRODUTOTAMANHO.DESCRICAO, 
                    PRODUTOS.NOME) AS Nome,
                COALESCE(PRODUTODETALHE.PRECOCUSTO, 0) AS PrecoCusto,
                PRODUTODETALHE.PRECOVENDA,
                ItensPedido.Quantidade AS QuantidadeVendida,
                ItensPedido.Quantidade * ItensPedido.ValorUnitario AS LucroBruto,
                ItensPedido.Quantidade * (ItensPedido.ValorUnitario - ItensPedido.PrecoCusto) AS LucroLiquido
            FROM ITENSPEDIDO
            JOIN PEDIDOS P ON P.CODIGO = ITENSPEDIDO.CODIGOPEDIDO
            JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
            LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
            LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
            JOIN PRODUTODETALHE ON PRODUTODETALHE.CODIGO = ITENSPEDIDO.CODIGOPRODUTODETALHE
            LEFT JOIN PRODUTOTAMANHO ON PRODUTOTAMANHO.CODIGO = PRODUTODETALHE.CODIGOPRODUTOTAMANHO
            JOIN PRODUTOS ON PRODUTODETALHE.CODIGOPRODUTO = PRODUTOS.CODIGO
            WHERE ITENSPEDIDO.DATADELETE IS NULL 
              AND ITENSPEDIDO.QUANTIDADE > 0
              AND P.DATADELETE IS NULL 
              AND PRODUTOS.CODIGOPRODUTOTIPO IN (1,5)
              AND P.DataAbertura BETWEEN @dataInicio AND @dataFim";

            // These parameters, plus the ones added below, serve both branches of the UNION.
            var parametros = new List<FbParameter> 
            {
                new FbParameter("@dataInicio", dataInicio),
                new FbParameter("@dataFim", dataFim)
            };

            // At this point the query string is still inside the first branch, so these clauses
            // filter only the items with a detail.
            if (provider.HasValue)
            {
                bool aplicou = false;
                switch (provider.Value) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                    parametros.Add(new FbParameter("@provider", provider.Value));
                }
            }

            if (tipoEntrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
                parametros.Add(new FbParameter("@tipoEntrega", (short)(int)tipoEntrega.Value));
            }

            // The second branch is appended after the first branch's filters and selects items
            // without a detail, priced from PRODUTOS.
            query += @"
            UNION ALL
            
            -- Subconsulta de produtos sem detalhe
            SELECT
                PRODUTOS.CODIGO AS Codigo,
                0 AS CodigoProdutoDetalhe,
                PRODUTOS.CODIGOETIQUETA AS CodigoCategoria,
                PRODUTOS.NOME,
                COALESCE(PRODUTOS.PRECOCUSTO, 0) AS PrecoCusto,
                PRODUTOS.PRECOVENDA,
                ItensPedido.Quantidade AS QuantidadeVendida,
                ItensPedido.Quantidade * ItensPedido.ValorUnitario AS LucroBruto,
                ItensPedido.Quantidade * (ItensPedido.ValorUnitario - ItensPedido.PrecoCusto) AS LucroLiquido
            FROM ITENSPEDIDO
            JOIN PEDIDOS P ON P.CODIGO = ITENSPEDIDO.CODIGOPEDIDO
            JOIN DELIVERY D ON P.CODIGO = D.CODIGOPEDIDO
            LEFT JOIN ORDERINTEGRATIONLOCALLINK OILL ON OILL.LOCALORDERID = P.CODIGO
            LEFT JOIN ORDERINTEGRATION OI ON OI.ID = OILL.ORDERINTEGRATIONID
            JOIN PRODUTOS ON ITENSPEDIDO.CODIGOPRODUTO = PRODUTOS.CODIGO
            WHERE ITENSPEDIDO.DATADELETE IS NULL 
              AND ITENSPEDIDO.CODIGOPRODUTODETALHE IS NULL
              AND ITENSPEDIDO.QUANTIDADE > 0
              AND P.DATADELETE IS NULL 
              AND PRODUTOS.CODIGOPRODUTOTIPO IN (1,5)
              AND P.DataAbertura BETWEEN @dataInicio AND @dataFim";

            // The same filter clauses are repeated for this branch. No parameter is added again;
            // the clauses name the @provider and @tipoEntrega already in the list.
            if (provider.HasValue)
            {
                bool aplicou = false;
                switch (provider.Value) {
                    case 0: // Venda Direta
                        query += " AND P.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND P.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND OI.PROVIDERORIGIN = @provider";
                }
            }

            if (tipoEntrega.HasValue)
            {
                query += " AND D.CODIGOTIPOENTREGA = @tipoEntrega";
            }

            // Closes the derived table and sums each product, detail, category, name and price
            // combination into one row.
            query += @") p
                GROUP BY 
                    p.Codigo, p.CodigoProdutoDetalhe, p.CodigoCategoria, p.Nome, p.PrecoCusto, p.PrecoVenda";

            return Db.Database.SqlQuery<ProdutoVenda>(query, parametros.ToArray()).ToList();
        }

        /// <summary>
        /// Ranks customers of the period either by ticket average or by order count. The rows are
        /// cached per filter in the same way as the product ranking.
        /// </summary>
        public RankingClientesPainel GetRankingClientes(DateTime dataInicio, DateTime dataFim, int? provider, CALVONO.Common.EntregaTipos? tipoEntrega, OrdenacaoClientes ordenacao, int quantidadeTop, bool forcarAtualizacao)
        {
            var resultado = new RankingClientesPainel();

            var filtro = Tuple.Create(dataInicio, dataFim, provider, tipoEntrega);
            if (clientes == null || forcarAtualizacao || !filtro.Equals(filtroClientes))
            {
                clientes = ObterDadosClientes(dataInicio, dataFim, provider, tipoEntrega);            
                filtroClientes = filtro;
            }

            if (!clientes.Any()) return resultado;

            var clientesQuery = clientes.AsQueryable();

            // PorTicketMedio sorts by TicketMedio, and any other value sorts by Quantidade.
            clientesQuery = (ordenacao == OrdenacaoClientes.PorTicketMedio)
                            ? clientesQuery.OrderByDescending(p => p.TicketMedio)
                            : clientesQuery.OrderByDescending(p => p.Quantidade);

            // Takes the first quantidadeTop rows of the chosen ordering.
            resultado.TopClientes = clientesQuery.Take(quantidadeTop).ToList();
            // New customers are counted over all cached rows, not only the top list. A contact
            // without DATAINSERT gets CURRENT_DATE as CADASTRO, so it counts as new whenever the
            // period includes the day the query ran.
            resultado.ClientesNovos = clientesQuery.Count(p => p.Cadastro >= dataInicio && p.Cadastro <= dataFim);

            return resultado;
        }

        /// <summary>
        /// Reads one row per delivery contact with total spent, order count, ticket average and
        /// last purchase in the period.
        /// </summary>
        List<ClienteInfo> ObterDadosClientes(DateTime dataInicio, DateTime dataFim, int? provider, CALVONO.Common.EntregaTipos? tipoEntrega)
        {
            // Each group has at least one order, so COUNT is never zero. For example, 3 orders
            // totalling 150 give a TICKETMEDIO of 50.
            var query = @"
        SELECT DELIVERY.CODIGOCONTATO, CONTATOS.NOME, COALESCE(CONTATOS.DATAINSERT, CURRENT_DATE) AS CADASTRO, 
               COALESCE(SUM(VALORTOTAL), 0) AS VALORTOTAL, COUNT(PEDIDOS.CODIGO) AS QUANTIDADE,
               COALESCE(SUM(VALORTOTAL), 0) / COUNT(PEDIDOS.CODIGO) AS TICKETMEDIO,
               MAX(pedidos.DATAABERTURA) as UltimaCompra
        FROM PEDIDOS
        JOIN DELIVERY ON PEDIDOS.CODIGO = DELIVERY.CODIGOPEDIDO
        JOIN CONTATOS ON CONTATOS.CODIGO = DELIVERY.CODIGOCONTATO
        LEFT JOIN ORDERINTEGRATIONLOCALLINK ON ORDERINTEGRATIONLOCALLINK.LOCALORDERID = PEDIDOS.CODIGO
        LEFT JOIN ORDERINTEGRATION ON ORDERINTEGRATION.ID = ORDERINTEGRATIONLOCALLINK.ORDERINTEGRATIONID
        LEFT JOIN DELIVERYHUBPROVIDER ON DELIVERYHUBPROVIDER.ID = ORDERINTEGRATION.PROVIDERORIGIN
        WHERE PEDIDOS.DATADELETE IS NULL
        AND PEDIDOS.DATAABERTURA BETWEEN @dataInicio AND @dataFim";

            var parametros = new List<FbParameter>
        {
            new FbParameter("@dataInicio", dataInicio),
            new FbParameter("@dataFim", dataFim)
        };

            if (provider.HasValue)
            {
                bool aplicou = false;
                switch (provider.Value) {
                    case 0: // Venda Direta
                        query += " AND PEDIDOS.CODIGOPEDIDOORIGEM = 1";
                        aplicou = true;
                        break;
                    case 6: // MeldaNia
                        query += " AND PEDIDOS.CODIGOPEDIDOORIGEM IN (5,6)";
                        aplicou = true;
                        break;
                }
                if (!aplicou){
                    query += " AND ORDERINTEGRATION.PROVIDERORIGIN = @provider";
                    parametros.Add(new FbParameter("@provider", provider.Value));
                }
            }

            if (tipoEntrega.HasValue)
            {
                query += " AND DELIVERY.CODIGOTIPOENTREGA = @tipoEntrega";
                parametros.Add(new FbParameter("@tipoEntrega", (short)(int)tipoEntrega.Value));
            }

            // The GROUP BY includes every non-aggregated column of the SELECT, including CADASTRO,
            // next to the contact code.
            query += " GROUP BY DELIVERY.CODIGOCONTATO, DELIVERY.NOME, CONTATOS.NOME, CADASTRO";

            return Db.Database.SqlQuery<ClienteInfo>(query, parametros.ToArray()).ToList();
        }
    }
}
