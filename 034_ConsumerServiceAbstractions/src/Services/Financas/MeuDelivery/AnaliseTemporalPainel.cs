/*
 * Types for a time analysis of delivery orders. PedidoHorario is one input row with a date,
 * weekday name, day order and an hour range. AnaliseTemporalPainel holds the grand totals, the
 * best day and best time band, and per-day and per-band breakdowns keyed by string. Every total,
 * average and percentage is stored as given, not computed here, so the code that fills them must
 * keep them consistent.
 */
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class PedidoHorario
    {
        public int Codigo { get; set; }
        public decimal? ValorTotal { get; set; }
        public DateTime Data { get; set; }
        public string NomeDia { get; set; }
        public int OrderDia { get; set; }
        public int HoraInicio { get; set; }
        public int HoraFim { get; set; }
    }

    public class AnaliseTemporalPainel
    {
        public int TotalGeralPedidos { get; set; }
        /// <summary>
        /// Nullable like PedidoHorario.ValorTotal, so a missing value can be told apart from zero.
        /// </summary>
        public decimal? TotalGeralValor { get; set; }
        public int TotalDiasComVendas { get; set; }
        public MelhorDiaInfo MelhorDia { get; set; }
        public MelhorHorarioInfo MelhorHorario { get; set; }
        /// <summary>
        /// Both dictionaries start empty, so entries can be added without a null check. Their
        /// string keys use the default case-sensitive ordinal comparer. Enumeration order is not
        /// sorted, so any day order has to come from OrderDia.
        /// </summary>
        public Dictionary<string, DiaSemanaInfo> PedidosPorDia { get; set; } = new Dictionary<string, DiaSemanaInfo>();
        public Dictionary<string, HorarioInfo> PedidosPorHorario { get; set; } = new Dictionary<string, HorarioInfo>();
    }

    public class DiaSemanaInfo
    {
        public int OrderDia { get; set; }
        public int TotalPedidos { get; set; }
        public decimal? ValorTotal { get; set; }
        public int DiasComVendas { get; set; }
    }

    public class MelhorDiaInfo
    {
        public string Dia { get; set; }
        public int TotalPedidos { get; set; }
        public decimal? TotalValor { get; set; }
        public int DiasComIncidencia { get; set; }
    }

    public class HorarioInfo
    {
        public int TotalPedidos { get; set; }
        public decimal? ValorTotal { get; set; }
        public int DiasComVendas { get; set; }
        public decimal MediaPedidos { get; set; }
        public decimal MediaValor { get; set; }
    }

    public class MelhorHorarioInfo
    {
        public string FaixaHoraria { get; set; }
        public int TotalPedidos { get; set; }
        public decimal? TotalValor { get; set; }
        public int DiasComIncidencia { get; set; }
        public decimal PercentualIncidencia { get; set; }
        public decimal MediaPedidosPorDia { get; set; }
    }
}
